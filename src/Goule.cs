/*
 * Enemy that idles, wanders to random NavMesh points within wanderRadius and chases any target
 * that vision or a hit provides. Start copies the inspector values into the base fields and starts
 * the 0.2 s vision check. Each Update runs the base logic, then acts on the state that results.
 * Dead hands the body to physics.
 */
using UnityEngine;

public class Goule : Entity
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
                    playGrunt();

                    timerIdle -= Time.deltaTime;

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
                // Each failed vision tick clears targetAggro, so losing sight sends the enemy back
                // to Idle within about 0.2 s. A hit sets the target again.
                if (targetAggro != null)
                {
                    
                        Rigidbody targetRb = targetAggro.GetComponent<Rigidbody>();
                        if (targetRb != null)
                        {
                            if (targetRb.velocity.magnitude < 1)
                            {
                                // Only while destinationSet is false, such as after a hit. A
                                // vision aggro has already doubled the speed and set the flag, so
                                // this tripling does not stack on it.
                                if (!destinationSet) agent.speed *= 3;
                            }
                        }
                        Move2Target(targetAggro.transform.position);
                        destinationSet = true;
                        // Keeps the attack target in step with the chase target, which base Update
                        // uses for range and cadence.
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

                    // Freezing the agent and animator and letting every child rigidbody fall under
                    // physics makes a ragdoll. This repeats each frame while Dead.
                    foreach (Rigidbody r in rb)
                    {
                        r.isKinematic = false;
                    }
                }
                break;
        }
    }
}
