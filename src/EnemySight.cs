/*
 * Runs a three-state enemy behaviour (patrol, chase, investigate) with sight as a plain distance
 * check. Start picks a random tagged waypoint and launches the FSM coroutine, which each frame
 * runs the handler for the current state. Update decides the state: within MaxDetectionDistance of
 * Player, measured from self, it chases and records the player's position as InvestigateSpot; on
 * losing the player mid-chase it switches to INVESTIGATE, whose handler waits InvestigateWait
 * seconds facing that spot before returning to PATROL.
 */
using UnityEngine;
using System.Collections;

public class EnemySight : MonoBehaviour {

    // Finite state machine

    public enum State { PATROL, CHASE, INVESTIGATE };

    public UnityEngine.NavMeshAgent agent;
    public Transform self;
    public State state;

    bool alive;
    public float rotationSpeed;
    public GameObject[] Waypoints;
    int WaypointIndex;
    public int MaxDetectionDistance;

    public Transform Target;
    public GameObject Player;
    Vector3 InvestigateSpot;
    float Timer;

    public Vector3 FacingDir = Vector3.zero;
    public float PatrolSpeed = 0.5f;
    public float ChaseSpeed = 1f;
    public float InvestigateWait = 10f;
    public float SightDistance = 10f;
    public float HeightMultiplier;

	// Use this for initialization
	void Start () 
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        Waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        // Integer Random.Range excludes the upper bound, so the index names an existing waypoint
        // when any exist.
        WaypointIndex = Random.Range(0, Waypoints.Length);

        state = State.PATROL;
        alive = true;

        HeightMultiplier = 1;
        
        StartCoroutine("FSM");
	}

    IEnumerator FSM()
    {
        while(alive)
        {
            switch (state)
            {
                case State.PATROL:
                    Patrol();
                    break;

                case State.CHASE:
                    Chase();
                    break;

                case State.INVESTIGATE:
                    Investigate();
                    break;
            }
            yield return null;
        }
    }

    void Patrol() 
    {
        agent.speed = PatrolSpeed;
        // Beyond 2 units the agent walks to the waypoint; within 2 a new random waypoint is drawn,
        // which may be the same one.
        if(Vector3.Distance(transform.position, Waypoints[WaypointIndex].transform.position) >= 2)
        {
            GetComponent<Animation>().Play("walk");
            agent.SetDestination(Waypoints[WaypointIndex].transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Waypoints[WaypointIndex].transform.position - transform.position), rotationSpeed * Time.deltaTime);
        }
        else if (Vector3.Distance(transform.position, Waypoints[WaypointIndex].transform.position) <= 2)
        {
            GetComponent<Animation>().Play("walk");
            WaypointIndex = Random.Range(0, Waypoints.Length);
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Waypoints[WaypointIndex].transform.position - transform.position), rotationSpeed * Time.deltaTime);
        }
        else
        {
            GetComponent<Animation>().Play("idle");
        }
    }

    void Chase()
    {
        GetComponent<Animation>().Play("run");
        agent.speed = ChaseSpeed;
        agent.SetDestination(Target.position);

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Target.transform.position - transform.position), rotationSpeed * Time.deltaTime);
    }

    void Investigate()
    {
        Timer += Time.deltaTime;

        GetComponent<Animation>().Play("idle");

        // Setting the destination to the current position halts the agent in place, while LookAt
        // snaps the facing to the last seen spot without smoothing.
        agent.SetDestination(transform.position);

        transform.LookAt(InvestigateSpot);

        // Timer is cleared only when the wait completes; with InvestigateWait 10 at 60 frames per
        // second that is about 600 frames. Time spent in an interrupted investigation carries over
        // to the next one.
        if (Timer >= InvestigateWait)
        {
            state = State.PATROL;
            Timer = 0;
        }
    }
    public void Update()
    {
        {
            if (GetComponent<EnemyHealth>().EnemyCurHealth > 0)
                alive = true;
            else
                alive = false;

            // Update sets CHASE every frame in range; leaving range turns a chase into INVESTIGATE.
            if (Vector3.Distance(Player.transform.position, self.position) < MaxDetectionDistance)
            {
                Target = Player.transform;
                state = State.CHASE;
                InvestigateSpot = Target.transform.position;
            }
            else
            {
                if (state == State.CHASE)
                    state = State.INVESTIGATE;
                Target = null;
            }
        }
    }
}
