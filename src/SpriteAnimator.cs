/*
 * Plays a SpriteAnimation on a SpriteRenderer: Play restarts time only when the clip changes, and
 * each Update shows the frame for the elapsed time, looping.
 */
using UnityEngine;

public class SpriteAnimator : MonoBehaviour {
    [SerializeField] private SpriteRenderer spriteRenderer;
    private SpriteAnimation current;
    private float time;

    public void Play(SpriteAnimation animation) {
        if (animation != current) {
            current = animation;
            time = 0;
        }
    }

    private void Update() {
        if (current != null) {
            // The frame is picked before time advances: at 12 fps, times 0, 0.1 and 0.25 give
            // frames 0, 1 and 3, wrapped by the frame count.
            spriteRenderer.sprite = current.Frames[(int)(time * current.FramesPerSecond) % current.Frames.Length];
            time += Time.deltaTime;
        }
    }

    public SpriteRenderer SpriteRenderer {
        get {
            return spriteRenderer;
        }
    }
}
