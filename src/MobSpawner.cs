/*
 * Spawns number copies of mob at Start. Each one is placed at a random NavMesh point within range
 * of the spawner and parented to it. A gizmo shows the range in the editor.
 */
using UnityEngine;
using UnityEngine.AI;

public class MobSpawner : MonoBehaviour
{
    public GameObject mob = default;
    public float range = default;

    public float number = default;

    void Start()
    {
        // number is a float compared with an int counter, so a value of 2.5 spawns three mobs (i =
        // 0, 1, 2).
        for (int i = 0; i < number; i++)
        {
            Vector3 newPos = RandomPointNavMesh(gameObject.transform.position, range);
            GameObject go = Instantiate(mob, newPos, Quaternion.identity, gameObject.transform);
        }
    }

    void Update()
    {

    }

    Vector3 RandomPointNavMesh(Vector3 _origin, float _radius)
    {
        NavMeshHit navMeshHit;
        // If the sample finds nothing, the mob spawns at the spawner itself.
        if (!NavMesh.SamplePosition(Random.insideUnitSphere * _radius + _origin, out navMeshHit, _radius, NavMesh.AllAreas))
            return _origin;
        return navMeshHit.position;
    }

    void OnDrawGizmosSelected()
    {
        // Display the spawn range when selected
        Gizmos.color = new Color(0, 0, 255, 1);
        Gizmos.DrawWireSphere(transform.position, range);
    }

}
