/*
 * Moves an enemy toward the object tagged Player while it is within MaxDetectionDistance, halting
 * at ClosestDistance, and attacks on a timer. Update steers the NavMeshAgent, then counts down
 * Cooldown and calls Attack each time it reaches zero; Attack hurts the target only when near and
 * in front.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public Transform target;
    public float moveSpeed;
    public float rotationSpeed;
    public int MaxDetectionDistance;
    public int ClosestDistance;
    public float AttackDistance;

    public float attackTime;
    float Cooldown;
    Transform myTransform;
    UnityEngine.NavMeshAgent agent;
    public GameObject self;

    public void Awake()
    {
        myTransform = transform;

        Cooldown = 0.0f;
    }

    public void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    public void Attack()
    {
        //get distance to target
        float dist = Vector3.Distance(target.transform.position, transform.position);

        //reacquire player if lost
        if (GameObject.Find("Player"))
        {
            target = GameObject.Find("Player").transform;
        }

        //direction to target
        Vector3 dirToPlayer = (target.transform.position - transform.position).normalized;

        //dot product of direction to enemy and the forward direction of the enemy
        float forwardAngle = Vector3.Dot(dirToPlayer, transform.forward);

        // Both vectors are unit length, so the dot product is the cosine of the facing angle: 60°
        // off gives 0.5 and hits, 120° gives -0.5 and misses.
        if (dist < AttackDistance && forwardAngle > 0f)
        {
            target.gameObject.GetComponent<PlayerHealth>().AddjustCurrentHealth(10, 0);
        }
    }

    public void Update()
    {
        agent = gameObject.GetComponent<UnityEngine.NavMeshAgent>();

        if (Vector3.Distance(target.position, myTransform.position) < MaxDetectionDistance)
        {
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), rotationSpeed * Time.deltaTime);

            agent.SetDestination(target.position);
            agent.speed = moveSpeed;
            agent.angularSpeed = rotationSpeed;

            if (Vector3.Distance(target.position, myTransform.position) <= ClosestDistance)
            {
                agent.speed = 0f;
            }
        }

        if (Cooldown > 0f)
        {
            Cooldown -= Time.deltaTime;
        }
        if (Cooldown < 0f)
        {
            Cooldown = 0f;
        }
        // Because of the clamp above, an overshoot still fires this frame: 0.01 left minus a 0.02
        // frame is clamped to 0, so Attack runs and the cooldown restarts.
        if (Cooldown == 0f)
        {
            Attack();
            Cooldown = attackTime;
        }
    }
}
