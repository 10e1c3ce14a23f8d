/*
 * Holds an animation's frame sprites and its playback rate in frames per second.
 */
using UnityEngine;

[System.Serializable]
public class SpriteAnimation {
    public Sprite[] Frames;
    public float FramesPerSecond = 12;
}
