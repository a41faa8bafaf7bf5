/*
 * Runs a patrol-or-chase state machine for an enemy whose sight is a camera's view frustum. Start
 * picks a random tagged waypoint and launches the FSM coroutine, which each frame calls Patrol or
 * Chase for the current state. Update, running alongside, keeps alive in step with EnemyHealth and
 * switches to CHASE once the player's collider bounds fall inside the camera frustum; nothing in
 * this class switches back to PATROL.
 */
using UnityEngine;
using System.Collections;

public class EnemyCameraSight : MonoBehaviour {

    public enum State {PATROL, CHASE};

    public UnityEngine.NavMeshAgent agent;
    public State state;

    bool alive;
    public float rotationSpeed;
    public GameObject[] Waypoints;
    int WaypointIndex;

    public GameObject Target;
    public GameObject Player;
    public Collider PlayerCol;

    public Camera EnemyCamera;
    Plane[] Planes;

    public Vector3 FacingDir = Vector3.zero;
    public float PatrolSpeed = 5f;
    public float ChaseSpeed = 7f;

    // Use this for initialization
	void Start () 
    {
        agent = GetComponent<UnityEngine.NavMeshAgent>();

        Waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        // Integer Random.Range excludes the upper bound, so the index always names an existing
        // waypoint when any exist.
        WaypointIndex = Random.Range(0, Waypoints.Length);

        PlayerCol = Player.GetComponent<Collider>();
        
        agent.updatePosition = true;
        // Rotation is turned by hand with Slerp in Patrol and Chase, so the agent is kept from
        // rotating the transform itself.
        agent.updateRotation = false;

        state = State.PATROL;
        alive = true;

        StartCoroutine("FSM");
	}

    IEnumerator FSM()
    {
        // When alive turns false the loop ends and the coroutine finishes; nothing here starts it
        // again.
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
            }
            yield return null;
        }
    }

    void Patrol() 
    {
        agent.speed = PatrolSpeed;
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
        agent.SetDestination(Player.transform.position);

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Player.transform.position - transform.position), rotationSpeed * Time.deltaTime);
    }

    void Update() {
        if (GetComponent<EnemyHealth>().EnemyCurHealth > 0)
           alive = true;
       else
           alive = false;

        Planes = GeometryUtility.CalculateFrustumPlanes(EnemyCamera);

        // The test uses the collider's axis-aligned bounds, so the player counts as seen when any
        // part of that box lies inside the frustum.
        if (GeometryUtility.TestPlanesAABB(Planes, PlayerCol.bounds))
        {
            Debug.Log("Player Sighted");
            state = State.CHASE;
        }
    }
}
