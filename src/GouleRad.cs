/*
 * Runs a wandering enemy as a state machine built on Entity. It idles for wanderTime seconds,
 * walks to a random point from positions, idles again on arrival, chases its aggro target and goes
 * ragdoll when dead. Start copies the Inspector values into the inherited wanderingTime and
 * maxDistance, collects every child Rigidbody and starts the inherited AggroUpdate coroutine with
 * 0.2 as its argument. Each frame base.Update runs before the switch on state.
 */
using UnityEngine;
using UnityEngine.AI;

public class GouleRad : Entity
{
    [SerializeField] GameObject[] positions = default;
    int positionId = default;
    public float wanderTime = default;
    /// <summary>
    /// While true, the next Walk frame picks a new destination instead of checking for arrival.
    /// </summary>
    bool searchingPoint = true;
    public float distanceStopAggro;

    Rigidbody[] rb = default;

    void Start()
    {
        wanderingTime = wanderTime;
        maxDistance = distanceStopAggro;
        rb = GetComponentsInChildren<Rigidbody>();
        StartCoroutine("AggroUpdate", .2f);
    }

    void Update()
    {
        base.Update();

        switch (state)
        {
            case State.Idle:
                {
                    playGrunt();
                    timerIdle -= Time.deltaTime;
                    if (timerIdle <= 0)
                    {
                        timerIdle = wanderingTime;
                        searchingPoint = true;
                        state = State.Walk;
                    }
                }
                break;
            case State.Walk:
                {
                    //Generate Pos
                    if (searchingPoint)
                    {
                        // The int overload of Random.Range excludes its upper bound, so the index
                        // is 0 to Length - 1. positions must hold at least one point.
                        positionId = Random.Range(0, positions.Length);
                        Move2Target(positions[positionId].transform.position);
                        searchingPoint = false;
                        // Leaves the switch for this frame, so the arrival check starts on the
                        // next Walk frame.
                        break;
                    }
                    //Checker Arrived
                    if (Vector3.Distance(positions[positionId].transform.position, transform.position) <= 3f)
                    {
                        searchingPoint = true;
                        state = State.Idle;
                    }
                }
                break;
            case State.Aggro:
                {

                    if (targetAggro != null)
                    {
                        Rigidbody targetRb = targetAggro.GetComponent<Rigidbody>();
                        if (targetRb != null)
                        {
                            // The speed is tripled only when the target moves slower than 1 unit
                            // per second. destinationSet is set true just below, so later frames
                            // skip the boost while it stays true.
                            if (targetRb.velocity.magnitude < 1 && !destinationSet)
                            {
                                agent.speed *= 3f;
                            }
                        }
                        Move2Target(targetAggro.transform.position);

                        destinationSet = true;
                        targetAttack = targetAggro.gameObject;
                    }
                    else
                    {
                        state = State.Idle;
                    }
                }
                break;
            case State.Dead:
                {
                    // Runs on every frame while dead. The animator and the agent are stopped, and
                    // each child Rigidbody is released so the body falls as a ragdoll.
                    anim.enabled = false;
                    agent.velocity = Vector3.zero;
                    agent.ResetPath();
                    foreach (Rigidbody item in rb)
                    {
                        item.isKinematic = false;
                    }
                }
                break;
            case State.Attack:
                break;
            case State.Damaged:
                break;

        }
    }
}
