/*
 * Each subclass's Awake publishes the newest instance through the static Instance.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
    public static T Instance { get; private set; }

    protected virtual void Awake() {
        Instance = this as T;
    }
}
