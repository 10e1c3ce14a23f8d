/*
 * Moves an agent between random points on the XZ plane and shifts its ownership to the player
 * whose tower triangle it stands in. Each frame, Update steers the NavMeshAgent, checks the tower
 * triangle under the agent's position, and flips the sprite to face its direction of movement.
 * While the agent stands in another owner's triangle, a timer counts down from incubationTime as
 * the sprite pulses toward that player's color. When the timer runs out, ownership changes and
 * OwnerChanged fires. Leaving the triangle or standing in a different one restarts the count.
 */
using UnityEngine;
using System;

public class NPC : MonoBehaviour {
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private AnimationCurve colorPulseCurve;
    [SerializeField] private GameObject[] skins;
    public Action<NPC> OwnerChanged;
    [SerializeField] public static float xRange = 960;
    [SerializeField] public static float zRange = 540;
    [SerializeField] private float incubationTime = 2;
    public bool Attracted;
    private Color currentColor;
    private UnityEngine.AI.NavMeshAgent agent;
    private Vector3 goalPoint;
    private float timer;
    private float colorTimer;
    /// <summary>
    /// Owner whose triangle is being counted toward, so that moving into another owner's triangle
    /// restarts the countdown. It is -1 until the first count.
    /// </summary>
    private int cachedNewOwnerId;
    private SpriteAnimator spriteAnimator;

    /// <summary>
    /// Both ids use -1 for no owner, which is the value Start gives them.
    /// </summary>
    public int CurrentOwnerId { get; private set; }
    public int PreviousOwnerId { get; private set; }

    private void Awake() {
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
    }

    private void Start() {
        currentColor = Color.white;
        timer = incubationTime;
        PreviousOwnerId = -1;
        CurrentOwnerId = -1;
        cachedNewOwnerId = -1;
        // RandomPosition also clears Attracted, so both calls leave the agent free to wander.
        transform.position = RandomPosition();
        goalPoint = RandomPosition();
        PickRandomSkin();
    }

    private void Update() {
        UpdateDestination();
        UpdateCurrentColor();
        UpdateLookDirection();
    }

    private void LateUpdate() {
        // Runs after Update and resets any rotation, so the sprite always stays upright.
        transform.rotation = Quaternion.identity;
    }

    private void UpdateDestination() {
        // A goal counts as reached within 1.5 agent radii: with a radius of 0.5, that is 0.75
        // units. An attracted agent keeps its goal even after reaching it.
        if (Vector3.Distance(transform.position, goalPoint) < 1.5 * agent.radius && !Attracted) {
            SetGoalPoint(RandomPosition());
        }
        agent.SetDestination(goalPoint);
    }

    private void UpdateCurrentColor() {
        int newOwnerId;
        bool onTower = SingletonMonoBehaviour<TowerManager>.Instance.FindTriangle(new Vector2(transform.position.x, transform.position.z), out newOwnerId) != null;
        if (onTower) {
            if (newOwnerId != CurrentOwnerId) {
                // A new triangle owner restores the owned color and restarts the full incubation
                // time.
                if (newOwnerId != cachedNewOwnerId) {
                    cachedNewOwnerId = newOwnerId;
                    spriteRenderer.color = currentColor;
                    ResetTimer();
                }
                timer -= Time.deltaTime;
                // PlayerColor is indexed by owner id.
                BlinkColor(SingletonMonoBehaviour<PlayerManager>.Instance.PlayerColor[newOwnerId]);
                if (timer <= 0) {
                    SetOwnerId(newOwnerId);
                    ResetTimer();
                }
            } else {
                spriteRenderer.color = currentColor;
                ResetTimer();
            }
        } else {
            spriteRenderer.color = currentColor;
            ResetTimer();
        }
    }

    private void UpdateLookDirection() {
        // Faces right only while moving toward +x. Standing still counts as facing left.
        spriteAnimator.SpriteRenderer.flipX = agent.velocity.x > 0;
    }

    public Vector3 RandomPosition() {
        Attracted = false;
        return new Vector3(UnityEngine.Random.Range(-xRange, xRange), 0, UnityEngine.Random.Range(-zRange, zRange));
    }

    private void PickRandomSkin() {
        // The integer Range excludes its upper bound, so skins must hold at least one entry.
        int skinIndex = UnityEngine.Random.Range(0, skins.Length);
        for (int i = 0; i < skins.Length; i++) {
            skins[i].SetActive(i == skinIndex);
        }
        spriteAnimator = skins[skinIndex].GetComponent<SpriteAnimator>();
    }

    private void BlinkColor(Color newColor) {
        // Pulse progress runs from 0 to 1. With incubationTime 2 and timer 1.5, the curve is
        // sampled at 0.25.
        spriteRenderer.color = Color.Lerp(currentColor, newColor, colorPulseCurve.Evaluate((incubationTime - timer) / incubationTime));
    }

    private void ResetTimer() {
        timer = incubationTime;
    }

    public void SetGoalPoint(Vector3 position) {
        goalPoint = position;
    }

    private void SetOwnerId(int newOwnerId) {
        PreviousOwnerId = CurrentOwnerId;
        CurrentOwnerId = newOwnerId;
        // Previous is set before Current, so GetNewColor receives the old and new owner in that
        // order.
        currentColor = SingletonMonoBehaviour<PlayerManager>.Instance.GetNewColor(PreviousOwnerId, CurrentOwnerId);
        spriteRenderer.color = currentColor;
        OwnerChanged?.Invoke(this);
    }
    public SpriteRenderer SpriteRenderer {
        get {
            return spriteRenderer;
        }
    }
}
