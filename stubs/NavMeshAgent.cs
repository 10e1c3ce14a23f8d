// A plain stand-in for Unity's NavMeshAgent: it walks straight to its goal.
namespace UnityEngine.AI;

public class NavMeshAgent : Component {
    public float radius = 0.5f;
    public float speed = 3.5f;
    public Vector3 velocity;
    private Vector3 destination;

    public void SetDestination(Vector3 target) => destination = target;

    private void LateUpdate() {
        var left = destination - transform.position;
        float part = Math.Min(1, speed * Time.deltaTime / Vector3.Distance(destination, transform.position));
        velocity = left * (part / Time.deltaTime);
        transform.position = destination - left * (1 - part);
    }
}
