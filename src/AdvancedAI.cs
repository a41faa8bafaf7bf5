using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two coroutines run every frame while alive. FSM moves the agent for the current state.
/// EnemyTypeEnum applies the variant's damage table and attack checks, and those checks can switch
/// the state.
/// </summary>
public class AdvancedAI : MonoBehaviour
{
    public UnityEngine.NavMeshAgent agent;

    public ScoutWeapon ScoutGun;

    //Determines which state the AI is in
    public enum State { PATROL, CHASE, IDLE };
    private bool alive = false;
    public State state;

    //Determines the variant of enemy in use
    public enum EnemyType { Shooter, Kamikaze, BloodSucker }
    public EnemyType EnemyVariant;

    //Determing which waypoint index to use
    public enum WaypointIndexSelect { ONE, TWO, THREE, FOUR, FIVE, SIX, SEVEN };
    /// <summary>
    /// Picks the tag "Waypoint1" to "Waypoint7" in Start. Any other value keeps whatever Waypoints
    /// was set to in the inspector.
    /// </summary>
    [Range(1, 7)]
    public int WIndex;

    //Auto determine which enemy type it is
    private EnemyType? Shooter;
    private EnemyType? Kamikaze;
    private EnemyType? BloodSucker;

    //Distances and various other characteristics set for enemy
    public int ShootingDistance = 0;
    public int KamikazeDistance = 0;
    public int BloodSuckingDistance = 0;

    //Used for the blood suckers attack time damage done
    public float attackTime = 0;
    private float Cooldown = 0;

    public Vector3 FacingDir = Vector3.zero;

    public float PatrolSpeed = 0.5f;
    public float ChaseSpeed = 1.0f;
    public float rotationSpeed;

    public GameObject[] Waypoints;
    int WaypointIndex;
    public GameObject Target;
    public GameObject ExplosionEffect;
    public GameObject Player;

    void Start()
    {
        //get the turret script
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            // ScoutGun is only assigned when this child path exists, which is why every later use
            // repeats the same check.
            ScoutGun = transform.FindChild("BODY").FindChild("TURRET").GetComponent<ScoutWeapon>();
        }

        //Get the NavMesh Agent
        agent = GetComponent<UnityEngine.NavMeshAgent>();

        //AI Controls the agent
        agent.updatePosition = true;
        agent.updateRotation = true;

        //initial Start State
        state = State.PATROL;
        alive = true;

        //Set which waypoints to use, depending on the instance
        //Select from 1 to 7, based on how many waypoint types there are
        //Assign enemy to follow specific waypoints
        if (WIndex == 1)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint1");
            // The integer Random.Range excludes its maximum, so the index falls in 0..Length-1. At
            // least one object must carry the tag, since Patrol indexes this array.
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 2)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint2");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 3)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint3");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 4)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint4");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 5)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint5");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 6)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint6");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }
        else if (WIndex == 7)
        {
            Waypoints = GameObject.FindGameObjectsWithTag("Waypoint7");
            WaypointIndex = Random.Range(0, Waypoints.Length);
        }

        //Start the AI
        StartCoroutine("FSM");
        StartCoroutine("EnemyTypeEnum");

        //Reset Cooldown
        Cooldown = 0.0f;
    }

    private void Update()
    {

    }

    //Used for the detection radius
    private void OnTriggerEnter(Collider other)
    {
        // The trigger collider acts as the detection radius. Target is set only here, and Chase
        // depends on it.
        if (other.gameObject.tag == "Player")
        {
            state = State.CHASE;
            Target = other.gameObject;
        }
    }

    /// <summary>
    /// Leaving the radius clears Target, so the variant checks skip their range logic until the
    /// player re-enters.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            state = State.PATROL;
            Target = null;
        }
    }

    IEnumerator FSM()
    {
        while (alive)
        {
            switch (state)
            {
                case State.PATROL:
                    Patrol();
                    break;
                case State.CHASE:
                    Chase();
                    break;
                case State.IDLE:
                    Idle();
                    break;
            }
            yield return null;
        }
    }

    IEnumerator EnemyTypeEnum()
    {
        while (alive)
        {
            // Runs regardless of the current state. While Idle, this is what moves the enemy back
            // to Chase once the player leaves range. It also records the variant in the matching
            // field that Chase checks.
            switch (EnemyVariant)
            {
                case (EnemyType.Shooter):
                    {
                        Shooter = EnemyType.Shooter;
                        ShooterEnemyType();
                        break;
                    }
                case (EnemyType.Kamikaze):
                    {
                        Kamikaze = EnemyType.Kamikaze;
                        KamikazeEnemyType();
                        break;
                    }
                case (EnemyType.BloodSucker):
                    {
                        BloodSucker = EnemyType.BloodSucker;
                        BloodSuckerEnemyType();
                        break;
                    }
            }
            yield return null;
        }
    }

    //Patrolling State
    void Patrol()
    {
        //Check if the turret script is there to begin with
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            ScoutGun.enabled = false;
        }

        //Patrol speed
        agent.speed = PatrolSpeed;

        //Patrol the area
        if (Vector3.Distance(transform.position, Waypoints[WaypointIndex].transform.position) >= 2)
        {
            agent.SetDestination(Waypoints[WaypointIndex].transform.position);
            // Slerp moves a fraction of the remaining angle each frame. For example, rotationSpeed
            // 5 at 60 fps covers about 8% per frame.
            transform.rotation = Quaternion.Slerp(transform.rotation,
                                                  Quaternion.LookRotation(Waypoints[WaypointIndex].transform.position - transform.position), rotationSpeed * Time.deltaTime);
        }
        else if (Vector3.Distance(transform.position, Waypoints[WaypointIndex].transform.position) <= 2)
        {
            WaypointIndex = Random.Range(0, Waypoints.Length);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Waypoints[WaypointIndex].transform.position - transform.position), rotationSpeed * Time.deltaTime);
        }
    }

    //Chasing the Player State
    void Chase()
    {
        //Check if the turret script is there to begin with
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            ScoutGun.enabled = false;
        }

        //Chase speed
        agent.speed = ChaseSpeed;

        //Set the Destination to the Player
        agent.SetDestination(Target.transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.transform.position - transform.position), rotationSpeed * Time.deltaTime);

        //Check Enemy Type for ranges and distances
        if (Shooter == EnemyType.Shooter)
        {
            ShooterEnemyType();
        }
        if (Kamikaze == EnemyType.Kamikaze)
        {
            KamikazeEnemyType();
        }
        if (BloodSucker == EnemyType.BloodSucker)
        {
            BloodSuckerEnemyType();
        }
    }

    //Idle State
    void Idle()
    {
        agent.speed = 0;

        //Check if the turret script is there to begin with
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            ScoutGun.enabled = false;
        }
    }

    //Shooter Enemy Type
    void ShooterEnemyType()
    {
        //What the shooter can do damage with for Health Decrease
        GetComponent<EnemyHealth>().RifleHealthDamage = 10;
        GetComponent<EnemyHealth>().SniperHealthDamage = 20;
        GetComponent<EnemyHealth>().HeavyHealthDamage = 40;

        //What the shooter wants to do if close to player and in what order
        if (Target != null)
        {
            // In range, the shooter stops (Idle sets speed 0) and fires. Out of range, it resumes
            // the chase.
            if (Vector3.Distance(Target.transform.position, transform.position) < ShootingDistance)
            {
                state = State.IDLE;
                if (transform.FindChild("BODY").FindChild("TURRET"))
                {
                    ScoutGun.enabled = true;
                }
            }
            else
            {
                state = State.CHASE;
            }
        }
    }

    //Kamikaze Enemy Type
    void KamikazeEnemyType()
    {
        //What the shooter can do damage with for Health Decrease
        GetComponent<EnemyHealth>().RifleHealthDamage = 10;
        GetComponent<EnemyHealth>().SniperHealthDamage = 20;
        GetComponent<EnemyHealth>().HeavyHealthDamage = 40;

        //Check if the turret script is there to begin with
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            ScoutGun.enabled = false;
        }

        //What the kamikaze wants to do if close to player and in what order
        if (Target != null)
        {
            if (Vector3.Distance(Target.transform.position, transform.position) < KamikazeDistance)
            {
                state = State.IDLE;
                // The enemy is spent: both coroutines stop, so Chase and EnemyTypeEnum cannot
                // both explode it in this frame.
                alive = false;
                // Destroy is deferred to the end of the frame, so the explosion and the player
                // damage below still run this frame.
                Destroy(gameObject);

                //Add Explosion effect when touching radius
                Instantiate(ExplosionEffect, gameObject.transform.position, gameObject.transform.rotation);

                //Add more damage with kamikaze
                Target.GetComponent<PlayerHealth>().AddjustCurrentHealth(12, 0);
            }
            else
            {
                state = State.CHASE;
            }
        }
    }

    //Blood Sucker Enemy Type
    void BloodSuckerEnemyType()
    {
        //What the shooter can do damage with for Health Decrease
        GetComponent<EnemyHealth>().RifleHealthDamage = 20;
        GetComponent<EnemyHealth>().SniperHealthDamage = 50;
        GetComponent<EnemyHealth>().HeavyHealthDamage = 100;

        //Check if the turret script is there to begin with
        if (transform.FindChild("BODY").FindChild("TURRET"))
        {
            ScoutGun.enabled = false;
        }

        //What the blood sucker wants to do if close to player and in what order
        if (Target != null)
        {
            if (Vector3.Distance(Target.transform.position, transform.position) < BloodSuckingDistance)
            {
                state = State.IDLE;

                //Count down the cooldown between attacks
                if (Cooldown > 0)
                {
                    Cooldown -= Time.deltaTime;
                }
                // Clamping to 0 lets the exact equality test below fire after the frame that
                // overshoots.
                if (Cooldown < 0)
                {
                    Cooldown = 0;
                }

                //Cooldown is over, damage the player again
                if (Cooldown == 0)
                {
                    // For example, with attackTime 1.5 the player is hit about once every 1.5
                    // seconds in range. With 0, it is hit every frame.
                    Target.GetComponent<PlayerHealth>().AddjustCurrentHealth(5, 0);
                    Cooldown = attackTime;
                }
            }
            else
            {
                state = State.CHASE;
            }
        }
    }
}
