// The host's part: builds the scene and runs the frames.
using UnityEngine;

public static class Scene {
    public static void AddManagers() {
        // Player 0 is red and player 1 is blue; GetNewColor indexes this array by owner id, and
        // Awake inside AddComponent has already set Instance.
        new GameObject().AddComponent<PlayerManager>().PlayerColor = new Color[] { new(1, 0, 0), new(0, 0, 1) };
        // The triangles mirror each other about x = 0, so a point such as (0, 0) lies in neither,
        // and FindTriangle then reports owner -1.
        new GameObject().AddComponent<TowerManager>().Triangles.AddRange(new[] {
            new Triangle { OwnerId = 0, A = new(-960, -540), B = new(-960, 540), C = new(-160, 0) },
            new Triangle { OwnerId = 1, A = new(960, -540), B = new(960, 540), C = new(160, 0) }
        });
    }

    public static NPC AddNpc(params GameObject[] skins) {
        var gameObject = new GameObject();
        gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>().speed = 200;
        var npc = gameObject.AddComponent<NPC>();
        foreach (var skin in skins) {
            // Each skin gets its own SpriteAnimator, wired by reflection to a new renderer on the
            // same object, because the field is private.
            Engine.Set(skin.AddComponent<SpriteAnimator>(), "spriteRenderer", skin.AddComponent<SpriteRenderer>());
        }
        Engine.Set(npc, "spriteRenderer", gameObject.AddComponent<SpriteRenderer>());
        Engine.Set(npc, "skins", skins);
        Engine.Set(npc, "colorPulseCurve", AnimationCurve.Linear(0, 0, 1, 1));
        return npc;
    }

    public static void Main() {
        // A fixed seed makes the UnityEngine.Random values repeat from run to run.
        UnityEngine.Random.InitState(1);
        AddManagers();
        for (int i = 0; i < 4; i++) {
            AddNpc(new(), new()).OwnerChanged += npc => Console.WriteLine(
                $"{npc.PreviousOwnerId} -> {npc.CurrentOwnerId} at {npc.transform.position}: {npc.SpriteRenderer.color}");
        }
        // 600 ticks of 0.1 s simulate 60 seconds.
        for (int frame = 0; frame < 600; frame++) {
            Engine.Tick(0.1f);
        }
    }
}
