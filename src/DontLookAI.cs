/*
 * Enemy that patrols serialized points and turns hostile when the player looks at it. While
 * anything on targetMask is within viewRadius during Walk, it runs AggroVisionUpdate every 0.2 s,
 * which sets Aggro once the player's gaze test passes. In Aggro the gaze loop is stopped and the
 * enemy chases until nothing is in range, then resumes patrol. Base Update runs first and can
 * still drop it to Idle by distance or view cone.
 */
using UnityEngine;

public class DontLookAI : Entity
{
    bool searchingPoint = true;
    /// <summary>
    /// True while AggroVisionUpdate is not running, so Walk starts that coroutine only once. A
    /// second StartCoroutine by name would run a second loop.
    /// </summary>
    bool stopCorountine = true;

    [SerializeField] float timeIdle = 0;
    public float distanceStopAggro;
    [SerializeField] GameObject[] positions;

    private float currentTimeIdle = 0;

    private int positionId = 0;

    private bool hitWall = false;

    private bool isMoving = false;

    Vector3 posMob;

    Collider[] targets;

    // Start is called before the first frame update
    void Start()
    {
        // Starts patrolling at once, replacing the Idle set in Awake.
        state = State.Walk;
        maxDistance = distanceStopAggro;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();

        // Resampled every frame; Walk and Aggro use only the count to start, stop or end the gaze
        // check and the chase.
        targets = Physics.OverlapSphere(transform.position, viewRadius, targetMask);

        switch (state)
        {
            case (State.Idle):
                currentTimeIdle += Time.deltaTime;
                if (currentTimeIdle >= timeIdle)
                {
                    searchingPoint = true;
                    state = State.Walk;
                    currentTimeIdle = 0;
                }
                break;
            case (State.Walk):
                if (searchingPoint)
                {
                    // An int Random.Range excludes its upper bound, so the index runs 0 to
                    // Length-1. positions needs at least one entry, and the same point can be
                    // picked twice in a row.
                    positionId = Random.Range(0,positions.Length);
                    Move2Target(positions[positionId].transform.position);
                    searchingPoint = false;
                }
                else
                {
                    // Switches to Idle once the agent's remaining path is within its stopping
                    // distance.
                    if (agent.remainingDistance <= agent.stoppingDistance)
                    {
                        state = State.Idle;
                    }
                }

                // Nothing in range stops the gaze loop, so the player looking at the enemy matters
                // only while something is within viewRadius.
                if (stopCorountine && targets.Length >= 1)
                {
                    StartCoroutine("AggroVisionUpdate", 0.2f);
                    stopCorountine = false;
                }
                else if (targets.Length == 0)
                {
                    StopCoroutine("AggroVisionUpdate");
                    stopCorountine = true;
                }
                
                break;
            case (State.Aggro):
                if (targetAggro != null)
                {
                    if (!stopCorountine)
                    {
                        StopCoroutine("AggroVisionUpdate");
                        stopCorountine = true;
                    }
                    
                    
                    Rigidbody rb = targetAggro.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        if (rb.velocity.magnitude < 1)
                        {
                            // Only when destinationSet is still false, as after a hit. A gaze
                            // aggro has already set it, so the speed is multiplied once per chase.
                            if (!destinationSet) agent.speed *= 3;
                        }
                    }
                    Move2Target(targetAggro.transform.position);
                    destinationSet = true;
                    

                    // Once nothing on targetMask is within viewRadius, the speed multipliers are
                    // undone and a new patrol point is picked.
                    if (targets.Length == 0)
                    {
                        agent.speed = startSpeed;
                        agent.ResetPath();
                        destinationSet = false;
                        searchingPoint = true;
                        state = State.Walk;
                    }
                }
                break;
            case (State.Attack):
                break;
        }
    }




}
