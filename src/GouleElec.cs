/*
 * Enemy that patrols between serialized positions rather than random NavMesh points. Idle counts
 * down wanderingTime, then Walk heads to a randomly picked position until within 3 units, then it
 * idles again. Vision aggro comes from the base coroutine started in Start. The chase, speed boost
 * and ragdoll on death follow the other enemy types.
 */
using UnityEngine;

public class GouleElec : Entity
{
    [SerializeField] GameObject[] positions; 
    bool searchingPoint = true;
    private int positionId = 0;

    public float wanderTime, distanceStopAggro;

    Rigidbody[] rb;

    void Start()
    {
        wanderingTime = wanderTime;
        maxDistance = distanceStopAggro;

        rb = GetComponentsInChildren<Rigidbody>();

        StartCoroutine("AggroUpdate", 0.2f);
    }

    private void Update()
    {
        base.Update();

        switch (state)
        {
            case Entity.State.Idle:
                {
                    playGrunt();

                    timerIdle -= Time.deltaTime;

                    if (timerIdle <= 0)
                    {
                        timerIdle = wanderingTime;
                        // Resetting searchingPoint makes the next Walk frame pick a fresh
                        // destination.
                        searchingPoint = true;
                        state = Entity.State.Walk;
                    }
                }
                break;
            case Entity.State.Walk:
                if (searchingPoint)
                {
                    // An int Random.Range excludes its upper bound, so the index runs 0 to
                    // Length-1. positions needs at least one entry, and the same point may be
                    // chosen again.
                    positionId = Random.Range(0, positions.Length);
                    Move2Target(positions[positionId].transform.position);
                    searchingPoint = false;
                }
                else
                {
                    // Arrival is the straight-line distance to the point, not the path length. If
                    // the agent cannot get within 3 units, it stays in Walk.
                    if (Vector3.Distance(positions[positionId].transform.position, transform.position) <= 3)
                    {
                        searchingPoint = true;
                        state = Entity.State.Idle;
                    }
                }

                break;
            case Entity.State.Aggro:
                if (targetAggro != null)
                {
                        Rigidbody targetRb = targetAggro.GetComponent<Rigidbody>();
                        if (targetRb != null)
                        {
                            if (targetRb.velocity.magnitude < 1)
                            {
                                // Applies only while destinationSet is false, which a hit leaves
                                // unchanged but vision aggro sets. Example: 3.5 becomes 10.5
                                // against a target slower than 1 unit/s.
                                if (!destinationSet) agent.speed *= 3;
                            }
                        }
                        Move2Target(targetAggro.transform.position);
                        destinationSet = true;
                        targetAttack = targetAggro.gameObject;

                }
                else
                {
                    state = Entity.State.Idle;
                }
                break;
            case Entity.State.Attack:
                break;
            case Entity.State.Dead:
                {
                    // Disabling the animator and releasing the child rigidbodies lets the body
                    // collapse under physics. This runs on each Dead frame.
                    anim.enabled = false;

                    agent.velocity = Vector3.zero;
                    agent.ResetPath();

                    foreach (Rigidbody r in rb)
                    {
                        r.isKinematic = false;
                    }
                }
                break;
        }
    }
}
