/*
 * Picks an NPC's color: the new owner's own color after no owner (-1), otherwise a half-way blend
 * of both owners' colors.
 */
using UnityEngine;

public class PlayerManager : SingletonMonoBehaviour<PlayerManager> {
    public Color[] PlayerColor;

    public Color GetNewColor(int previousOwnerId, int newOwnerId) {
        return previousOwnerId == -1 ? PlayerColor[newOwnerId] : Color.Lerp(PlayerColor[previousOwnerId], PlayerColor[newOwnerId], 0.5f);
    }
}
