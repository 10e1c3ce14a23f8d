/*
 * Builds the example scene afresh for each test after clearing the shared Engine scene, then
 * drives an NPC and a skin with Engine.Tick and checks colors, owners, skin flipping, wandering
 * and sprite frames.
 */
using UnityEngine;
using Xunit;

public class ScriptTests {
    private readonly GameObject[] skins = { new(), new() };
    private readonly NPC npc;

    public ScriptTests() {
        Engine.Clear();
        Scene.AddManagers();
        npc = Scene.AddNpc(skins);
        Engine.Tick(0.1f);
    }

    /// <summary>
    /// Parks the NPC at x, makes that point its goal, sets Attracted, runs one tick of the given
    /// length and returns the renderer color.
    /// </summary>
    private Color Hold(float x, float seconds) {
        npc.transform.position = new(x, 0, 0);
        npc.SetGoalPoint(npc.transform.position);
        npc.Attracted = true;
        Engine.Tick(seconds);
        return npc.SpriteRenderer.color;
    }

    [Fact]
    public void NpcTakesTheTriangleOwner() {
        Hold(-800, 1);
        // x = 0 lies in neither triangle, and the expected color there is white.
        Assert.Equal(Color.white, Hold(0, 1));
        Assert.Equal(new Color(1, 0, 0), Hold(-800, 2));
        // The expected (0.75, 0, 0.25) is red moved a quarter of the way toward blue.
        Assert.Equal(new Color(0.75f, 0, 0.25f), Hold(800, 0.5f));
        // The expected (0.5, 0, 0.5) matches GetNewColor's half-way blend of red and blue for an
        // owner change from 0 to 1.
        Assert.Equal((new Color(0.5f, 0, 0.5f), 0, 1), (Hold(800, 1.5f), npc.PreviousOwnerId, npc.CurrentOwnerId));
    }

    [Fact]
    public void NpcLooksAndWalks() {
        var shown = Assert.Single(skins, skin => skin.activeSelf);
        Hold(100, 0.1f);
        npc.transform.position = default;
        Engine.Tick(1);
        Engine.Tick(1);
        // From the origin at speed 200, the stub agent covers the 100 units to the goal set by
        // Hold within the first 1 s tick, since its step is capped at the goal.
        Assert.Equal((true, 100f), (shown.GetComponent<SpriteRenderer>().flipX, npc.transform.position.x));
        npc.Attracted = false;
        // After a 100 s tick without attraction, the NPC should have left x = 100 and still be
        // within NPC.xRange and NPC.zRange.
        Engine.Tick(100);
        var position = npc.transform.position;
        Assert.True(position.x != 100 && Math.Abs(position.x) <= NPC.xRange && Math.Abs(position.z) <= NPC.zRange);
    }

    [Fact]
    public void PlayerSkinAnimates() {
        var gameObject = new GameObject();
        var spriteRenderer = gameObject.AddComponent<SpriteRenderer>();
        var animator = gameObject.AddComponent<SpriteAnimator>();
        var skin = gameObject.AddComponent<PlayerSkin>();
        Sprite[] sprites = { new(), new(), new() };
        Engine.Set(animator, "spriteRenderer", spriteRenderer);
        Engine.Set(skin, "_animator", animator);
        Engine.Set(skin, "_idle", new SpriteAnimation { Frames = sprites[..1] });
        Engine.Set(skin, "_run", new SpriteAnimation { Frames = sprites[1..] });
        // At 12 fps with 0.1 s ticks, times 0, 0.1 and 0.2 give indices 0, 1 and 2 % 2 = 0 in the
        // two-frame run clip, which are sprites 1, 2 and 1, provided repeated SetRun calls leave
        // the clip playing.
        foreach (int frame in new[] { 1, 2, 1 }) {
            skin.SetRun();
            Engine.Tick(0.1f);
            Assert.Same(sprites[frame], spriteRenderer.sprite);
        }
        skin.SetIdle();
        Engine.Tick(0.1f);
        // The idle clip holds only sprite 0, so every time shows it.
        Assert.Same(sprites[0], spriteRenderer.sprite);
    }
}
