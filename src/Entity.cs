/*
 * Base for the enemy types: NavMeshAgent movement, a shared State, vision-cone aggro, attack
 * cadence and damage scaled by hit body parts. Awake caches the agent, animator, player and child
 * BodyParts. Subclass Start methods fill wanderingTime, wanderRadius and maxDistance and start a
 * vision coroutine, and subclass Update methods call this Update before switching on state. Update
 * drives the animator, ends a chase that leaves range or view, applies the Damaged override and
 * finally forces Dead at zero life. Aggro and AggroVision set targetAggro and state; Damage and
 * LaunchAttack move life between entities.
 */
using FMOD.Studio;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Entity : MonoBehaviour, IDamage, IAttackAI, IAggroAI
{
    // Sons/Bruits GoulE
    EventInstance GruntEvent;


    /// <summary>
    /// Lowered by Damage; at zero or below, Update sets Dead on every frame.
    /// </summary>
    public float life;

    protected NavMeshAgent agent;

    public State state;

    protected float timerIdle;
    protected bool destinationSet;
    protected float wanderRadius;
    protected float wanderingTime;
    protected float timer;
    protected float startSpeed;
    public float damageDeal;
    BodyPart[] bdPart;

    protected GameObject targetAttack;

    public float cadenceAttack;
    float timerCadence;

    //------CONE DE VISION ------- 
    protected float maxDistance;
    public float viewRadius;
    [Range(0, 360)]
    public float viewAngle;
    public LayerMask targetMask;
    public LayerMask obstacleMask;
    public Transform targetAggro;



    float timerAggroDLAI;
    State stateBeforeDamage;

    protected Animator anim;

    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        // Awake runs before the subclass Start copies wanderTime, so wanderingTime is still 0
        // here. timer and timerIdle start at 0, and an entity starting in Idle moves to Walk on
        // its first frame.
        timer = wanderingTime;
        timerIdle = wanderingTime;
        state = State.Idle;
        startSpeed = agent.speed;
        // The player is taken to be the first CharacterController found in the scene.
        playerInfos = FindObjectOfType<CharacterController>().gameObject;
        bdPart = GetComponentsInChildren<BodyPart>();

        // Starting the cadence timer full lets the first attack play as soon as a target is within
        // reach.
        timerCadence = cadenceAttack;
    }

    //----------- CONE DE VISION -------
    private IEnumerator AggroUpdate(float delay)
    {
        // Loops until stopped. It is started by name, so StopCoroutine with the same name ends it.
        while (true)
        {
            yield return new WaitForSeconds(delay);
            ((IAggroAI)this).Aggro();
        }
    }
    private IEnumerator AggroVisionUpdate(float delay)
    {
        while (true)
        {
            yield return new WaitForSeconds(delay);
            ((IAggroAI)this).AggroVision();
        }
    }

    protected GameObject playerInfos;

    protected bool lookAtHim;

    protected bool scream; //Scream quand il se met a agro
    public void Update()
    {

        // Feeds the agent's current speed to the animator each frame.
        anim.SetFloat("velocity", agent.velocity.magnitude);

        if(playerInfos == null)
        {
            playerInfos = FindObjectOfType<CharacterController>().gameObject;
            Debug.LogError("il n'y a pas de player au démarrage");
        }

        if (targetAttack != null)
        {
            if(state != State.Dead) // On reste aggro juste pour attaquer jusqu'a se qu'il soit mort
            {

                if (targetAggro != null)
                    targetAttack = targetAggro.gameObject;
                    

                anim.SetBool("aggro", true);

                // Within 2 units the cadence timer grows until it reaches cadenceAttack and the
                // attack bool is set. LaunchAttack resets it to 0.
                if (Vector3.Distance(targetAttack.transform.position, transform.position) <= 2) //Attack
                {
                    
                    timerCadence += Time.deltaTime;

                    if(timerCadence >= cadenceAttack)
                    {
                        anim.SetBool("attack", true);
                    }
                }
                else
                {
                    anim.SetBool("attack", false);
                }

                // Example: with viewAngle 120, a target more than 60° off forward, or at least
                // maxDistance away, ends the chase.
                if (Vector3.Distance(targetAttack.transform.position, transform.position) >= maxDistance || Vector3.Angle(this.transform.forward, (targetAttack.transform.position - transform.position).normalized) > viewAngle/2) //Retour à l'IDLE
                {
                    // Restores the speed from Awake, undoing any ×2 or ×3 from aggro.
                    agent.speed = startSpeed;
                    agent.ResetPath();
                    destinationSet = false;

                    anim.SetBool("attack", false);

                    targetAttack = null;
                    scream = false;


                    state = State.Idle;
                }

            }
        }

        // Any part still touched by a weapon forces Damaged for this frame. Once none is, the
        // state from before the hit comes back.
        if (state != State.Damaged)
            stateBeforeDamage = state;
        state = stateBeforeDamage;
        foreach(BodyPart b in bdPart)
        {
            State temp = state;
            if (b.isDamaged)
                state = State.Damaged;
            else
                state = temp;
        }

        // Clears the limb hit triggers once no part is damaged, so a queued reaction does not play
        // after the hit is over.
        if(state != State.Damaged)
        {
            anim.ResetTrigger("LLegDamagedB");
            anim.ResetTrigger("LLegDamagedF");

            anim.ResetTrigger("RLegDamagedB");
            anim.ResetTrigger("RLegDamagedF");

            anim.ResetTrigger("LArmDamagedB");
            anim.ResetTrigger("LArmDamagedF");

            anim.ResetTrigger("RArmDamagedB");
            anim.ResetTrigger("RArmDamagedF");
        }

        // Checked last so that Dead replaces Damaged and any state set above before the subclass
        // switch runs.
        if (life <= 0) 
        {
            state = State.Dead;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = new Color(0, 0, 255, 1);
        if(agent!=null)
            Gizmos.DrawWireSphere(agent.transform.position, wanderRadius);
    }

    private void CalculatenewMovement()
    {
        transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
    }

    public void MoveRandomly()
    {
        // While walking, a new destination is chosen every wanderingTime seconds; between picks
        // the agent keeps heading to the last one.
        timer += Time.deltaTime;

        if(timer >= wanderingTime)
        {
            // -1 means all NavMesh areas. If no point is found within the radius, the entity stays
            // where it is.
            Vector3 newPos = GiveRandomPointNavMesh(agent.transform.position, wanderRadius, -1);
            agent.SetDestination(newPos);
            timer = 0;
        }
    }

    /// <summary>
    /// The result can lie up to twice _distance from _origin: the random sample is within
    /// _distance, and SamplePosition searches another _distance around it.
    /// </summary>
    public Vector3 GiveRandomPointNavMesh(Vector3 _origin, float _distance, int _layerObstacle)
    {
        UnityEngine.AI.NavMeshHit _pointSecure;

        if (!UnityEngine.AI.NavMesh.SamplePosition(Random.insideUnitSphere * _distance + _origin, out _pointSecure, _distance, _layerObstacle))
            return _origin;

        return _pointSecure.position;
    }

    public void Move2Target(Vector3 _position)
    {
        agent.SetDestination(_position);
    }

    /// <summary>
    /// Builds a flat direction from a yaw in degrees. Example: 90 with _global true gives (1, 0,
    /// 0); with _global false the entity's own yaw is added first.
    /// </summary>
    public Vector3 DirFromAngle(float angleInDegress, bool _global)
    {
        if(!_global)
        {
            angleInDegress += transform.eulerAngles.y;
        }

        return new Vector3(Mathf.Sin(angleInDegress * Mathf.Deg2Rad),0,Mathf.Cos(angleInDegress * Mathf.Deg2Rad));
    }

    /// <summary>
    /// dmgMod comes from the last damaged part in child order, or stays 1 if none is damaged.
    /// Example: _dmg 10 on a part with dmg 2 takes 20 life. The target is always the player, and
    /// destinationSet is left alone, so the subclass ×3 speed-up can still apply.
    /// </summary>
    void IDamage.Damage(float _dmg, bool _zone)
    {
        float dmgMod = 1;

        if(bdPart !=null)
        {
            foreach(BodyPart b in bdPart)
            {
                if(b.isDamaged)
                {
                    dmgMod = b.dmg;
                }
            }
        }

        life -= dmgMod * _dmg;
        targetAggro = playerInfos.transform;
        state = State.Aggro;
    }

    /// <summary>
    /// damageable must be a MonoBehaviour, or the cast yields null and reading gameObject throws.
    /// </summary>
    void IAttackAI.Attack(IDamage damageable)
    {
        targetAttack = (damageable as MonoBehaviour).gameObject;
    }

    /// <summary>
    /// Each tick starts by clearing targetAggro, so the enemy keeps a target only while it is seen.
    /// Only colliders with a CharacterController count, and the last one that passes the cone and
    /// line-of-sight test wins. The speed doubles only on the first sighting, while destinationSet
    /// is false.
    /// </summary>
    void IAggroAI.Aggro()
    {
        targetAggro = null;
        anim.SetBool("aggro", false);

        Collider[] targets = Physics.OverlapSphere(transform.position, viewRadius, targetMask);

        for(int i=0; i<targets.Length; i++)
        {
            if (targets[i].GetComponent<CharacterController>())
            {
                Transform target = targets[i].transform;

                Vector3 dirAim = (target.position - transform.position).normalized;

                if(Vector3.Angle(transform.forward, dirAim) < viewAngle/2)
                {
                    float targetdistance = Vector3.Distance(transform.position, target.position);

                    // The ray starts one unit ahead along forward but runs the full
                    // centre-to-target distance.
                    if(!Physics.Raycast(transform.position + transform.forward, dirAim, targetdistance, obstacleMask))
                    {
                        targetAggro = target;

                        if (targetAttack == null)
                            targetAttack = targetAggro.gameObject;

                        state = State.Aggro;
                        if (!destinationSet) agent.speed *= 2;
                        destinationSet = true;

                    }
                }
            }
        }

    }

    /// <summary>
    /// Reverses the usual test: it checks whether the player faces the entity within 22° and
    /// whether the line from the player to the entity is free of obstacleMask.
    /// </summary>
    void IAggroAI.AggroVision()
    {
        targetAggro = null;
        anim.SetBool("aggro", false);

        Vector3 dirAim = (transform.position - playerInfos.transform.position).normalized;

        if (Vector3.Angle(playerInfos.transform.forward, dirAim) < 22)
        {
            float targetdistance = Vector3.Distance(playerInfos.transform.position, transform.position);

            if (!Physics.Raycast(playerInfos.transform.position, dirAim, targetdistance, obstacleMask))
            {

                // Time.deltaTime is added once per 0.2 s tick, not per frame, and is reset once the
                // gaze aggroes.
                timerAggroDLAI += Time.deltaTime;

                if (timerAggroDLAI >= 0.2f)
                {
                    targetAggro = playerInfos.transform;

                    state = State.Aggro;

                    if (targetAttack == null)
                        targetAttack = targetAggro.gameObject;

                    if (!destinationSet) agent.speed *= 2;

                    destinationSet = true;

                    timer = 0;
                    timerAggroDLAI = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sets scream, which the Cuirasse chase requires, and plays the aggro sound on this object.
    /// </summary>
    public void PlayAggro()
    {
        scream = true;
        SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.GOULE_AGGRO);
    }

    /// <summary>
    /// Starts a new grunt only when SoundState reports the stored instance as STOPPED, so calling
    /// this every Idle frame does not stack sounds.
    /// </summary>
    public void playGrunt()
    {
        if (SoundManager.Instance.SoundState(GruntEvent) == PLAYBACK_STATE.STOPPED)
        {
            GruntEvent = SoundManager.Instance.PlayStaticSong(this.gameObject, SoundManager.SoundName.GRUMRUMGOULE);
        }
    }

    /// <summary>
    /// targetAttack must carry an IDamage component. The attack bool is cleared and the cadence
    /// restarts from 0.
    /// </summary>
    public void LaunchAttack()
    {
        targetAttack.GetComponent<IDamage>().Damage(damageDeal, false);
        anim.SetBool("attack", false);
        timerCadence = 0;
    }

    public enum State
    {
        Idle, Walk, Aggro, Attack,Damaged,Dead
    }
}
