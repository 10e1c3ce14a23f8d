/*
 * Finds the owned triangle that contains a point: FindTriangle returns the first matching triangle
 * in list order and gives its owner, or null and owner -1 when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class TowerManager : SingletonMonoBehaviour<TowerManager> {
    public List<Triangle> Triangles = new();

    public Triangle FindTriangle(Vector2 point, out int ownerId) {
        var triangle = Triangles.Find(t => {
            float ab = Side(t.A, t.B, point), bc = Side(t.B, t.C, point), ca = Side(t.C, t.A, point);
            // The three edge cross products from Side must not differ in sign; a zero passes, so
            // points on an edge count as inside.
            return ab * bc >= 0 && bc * ca >= 0 && ca * ab >= 0;
        });
        ownerId = triangle?.OwnerId ?? -1;
        return triangle;
    }

    private static float Side(Vector2 from, Vector2 to, Vector2 point) {
        return (to.x - from.x) * (point.y - from.y) - (to.y - from.y) * (point.x - from.x);
    }
}

[System.Serializable]
public class Triangle {
    public int OwnerId;
    public Vector2 A, B, C;
}
