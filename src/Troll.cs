/*
 * An Entity that acts only in the Aggro state. It chases its aggro target, and once the target is
 * gone or at least distanceStopAggro away, it restores the start speed, clears its path and
 * returns to Idle. Idle, Walk and Attack do nothing here.
 */
using UnityEngine;
using UnityEngine.AI;

public class Troll : Entity
{
    public float distanceStopAggro;

    void Start()
    {
        maxDistance = distanceStopAggro;
        StartCoroutine("AggroUpdate", 0.2f);
        state = State.Idle;

    }

    void Update()
    {
        base.Update();
        switch (state)
        {
            case State.Idle:
                break;
            case State.Walk:
                break;
            case State.Aggro:
                {
                    if (targetAggro != null)
                    {
                        Move2Target(targetAggro.transform.position);
                        destinationSet = true;
                    }
                    // Runs on the same frame as the move, so a chase ends at once at the limit.
                    // Example: with maxDistance 20, a target exactly 20 units away stops the
                    // chase.
                    if (targetAggro == null || Vector3.Distance(targetAggro.transform.position, transform.position) >= maxDistance)
                    {
                        agent.speed = startSpeed;
                        agent.ResetPath();
                        destinationSet = false;
                        state = State.Idle;
                    }

                }
                break;
            case State.Attack:
                break;
        }




    }
}
