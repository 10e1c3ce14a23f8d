// A plain stand-in for Unity, which no registry serves.
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute { }

public record struct Vector2(float x, float y);

public record struct Vector3(float x, float y, float z) {
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);

    public static float Distance(Vector3 a, Vector3 b) {
        var d = a - b;
        return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }
}

/// <summary>
/// This Quaternion holds only Euler angles, unlike Unity's, which has x, y, z and w.
/// </summary>
public record struct Quaternion(Vector3 eulerAngles) {
    public static Quaternion identity => default;
}

/// <summary>
/// This Color has no alpha, unlike Unity's, which also has a.
/// </summary>
public record struct Color(float r, float g, float b) {
    public static Color white => new(1, 1, 1);

    public static Color Lerp(Color a, Color b, float t) {
        t = Math.Clamp(t, 0, 1);
        return new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
    }
}

public class AnimationCurve(Func<float, float> curve) {
    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
        new(time => valueStart + (valueEnd - valueStart) * Math.Clamp((time - timeStart) / (timeEnd - timeStart), 0, 1));

    public float Evaluate(float time) => curve(time);
}

public static class Random {
    private static System.Random random = new();

    public static void InitState(int seed) => random = new(seed);

    public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time {
    /// <summary>
    /// Here deltaTime is a writable field set by Engine.Tick, whereas Unity's is a read-only
    /// property.
    /// </summary>
    public static float deltaTime;
}

/// <summary>
/// This Transform is a plain class, not a Component as in Unity.
/// </summary>
public class Transform {
    public Vector3 position;
    public Quaternion rotation;
}

public class GameObject {
    public readonly Transform transform = new();
    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// This only sets the flag; Unity also calls OnEnable or OnDisable and affects child objects.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => Engine.scene.Where(c => c.gameObject == this).OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
        var component = new T { gameObject = this };
        Engine.scene.Add(component);
        Engine.Call(component, "Awake");
        return component;
    }
}

public class Component {
    public GameObject gameObject;
    internal bool started;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class Sprite { }

public class SpriteRenderer : Component {
    public Color color = Color.white;
    public bool flipX;
    public Sprite sprite;
}

public static class Engine {
    internal static readonly List<Component> scene = new();
    private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, Members).SetValue(target, value);

    public static void Tick(float deltaTime) {
        Time.deltaTime = deltaTime;
        foreach (var message in new[] { "Start", "Update", "LateUpdate" }) {
            foreach (var component in scene.Where(c => c.gameObject.activeSelf && (message == "Start" ? !c.started : c.started))) {
                component.started = true;
                Call(component, message);
            }
        }
    }

    public static void Clear() => scene.Clear();

    internal static void Call(Component component, string message) =>
        component.GetType().GetMethod(message, Members)?.Invoke(component, null);
}
