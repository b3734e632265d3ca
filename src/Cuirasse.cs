/*
 * Enemy that idles, wanders to random NavMesh points and chases the player. It chases only while
 * scream is set by PlayAggro. Start copies the inspector values into the base fields and starts
 * the 0.2 s vision check. Each Update runs the base logic first, then acts on the state that
 * results.
 */
using UnityEngine;

public class Cuirasse : Entity
{
    public float wanderTime, radiusWalking, distanceStopAggro;

    Rigidbody[] rb;

    void Start()
    {
        wanderingTime = wanderTime;
        wanderRadius = radiusWalking;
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
                    timerIdle -= Time.deltaTime;

                    playGrunt();

                    if (timerIdle <= 0)
                    {
                        timerIdle = wanderingTime;
                        state = Entity.State.Walk;
                    }
                }
                break;
            case Entity.State.Walk:
                MoveRandomly();

                break;
            case Entity.State.Aggro:
                // Without scream the chase drops back to Idle, even with a target in sight.
                if (targetAggro != null && scream)
                {
                    Rigidbody targetRb = targetAggro.GetComponent<Rigidbody>();
                    if (targetRb != null)
                    {
                        if (targetRb.velocity.magnitude < 1)
                        {
                            // This runs only while destinationSet is false, such as when a hit
                            // rather than the vision check started the chase, since the vision
                            // check sets it. Example: a speed of 3.5 becomes 10.5 if the target
                            // moves slower than 1 unit/s.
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
                    anim.enabled = false;

                    agent.velocity = Vector3.zero;
                    agent.ResetPath();

                    // Stopping the agent and animator and making the child rigidbodies
                    // non-kinematic hands the body to physics. This repeats on each frame spent
                    // Dead.
                    foreach (Rigidbody r in rb)
                    {
                        r.isKinematic = false;
                    }
                }
                break;
        }
    }
}
