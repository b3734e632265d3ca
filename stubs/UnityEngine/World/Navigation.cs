// Stand-in for the engine: navigation with no baked navmesh (the top of the ground's solid colliders is all walkable, agents walk straight).
using UnityEngine;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private bool hasPath;
        private Vector3 target;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 velocity { get; set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        // Each frame: a straight step of speed * deltaTime toward the destination, facing the way it goes.
        private void Update()
        {
            if (!hasPath) { velocity = Vector3.zero; return; }
            float dt = Time.deltaTime;
            Vector3 from = transform.position, to = target - from;
            float dist = to.magnitude, step = speed * dt;
            bool arrives = dist <= step;
            Vector3 next = arrives ? target : from + to / dist * step;
            transform.position = next;
            velocity = dt > 0f ? (next - from) / dt : Vector3.zero;
            if (arrives) hasPath = false;
            var flat = new Vector3(to.x, 0f, to.z);
            if (flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        // The walkable ground: the top of a solid collider that does not move (no rigidbody, character or agent), found
        // straight below or above the point within maxDistance; the highest one where several are.
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = default;
            Vector3 from = sourcePosition + Vector3.up * maxDistance;
            float nearest = 2f * maxDistance;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || c.isTrigger || c.attachedRigidbody != null || c is CharacterController || c.GetComponentInParent<NavMeshAgent>() != null) continue;
                if (!c.WorldShape().Ray(from, Vector3.down, out float t, out _) || t > nearest) continue;
                nearest = t;
                found = true;
            }
            if (found) hit = new NavMeshHit { position = from + Vector3.down * nearest };
            return found;
        }
    }
}
