/*
 * Plays inspector-assigned idle or run animations through a sprite animator, and exposes this
 * object's SpriteRenderer and an on/off toggle for its GameObject.
 */
using UnityEngine;

public class PlayerSkin : MonoBehaviour
{
    [SerializeField]
    private SpriteAnimator _animator;

    [SerializeField]
    private SpriteAnimation _idle;

    [SerializeField]
    private SpriteAnimation _run;

    private void Awake()
    {
        // SpriteRenderer stays null until Awake runs.
        SpriteRenderer = GetComponent<SpriteRenderer>();
    }

    public SpriteRenderer SpriteRenderer { get; private set; }

    public void SetActive(bool active) { gameObject.SetActive(active); }

    public void SetIdle() { _animator.Play(_idle); }

    public void SetRun() { _animator.Play(_run); }
}
