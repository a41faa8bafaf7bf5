/*
 * Each physics step moves the bullet forward; on any collision it spawns ImpactFX where it is and
 * destroys itself.
 */
using UnityEngine;

public class AIRifleBullet : MonoBehaviour
{
    public float speed;
    public GameObject ImpactFX;

    void Start()
    {

    }

    private void OnCollisionEnter(Collision other)
    {
        Instantiate(ImpactFX, transform.position, transform.rotation);
        Destroy(gameObject);
        Debug.Log("Bullet impact!");
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so speed is in units per
        // second.
        transform.position += transform.forward * Time.deltaTime * speed;
    }
}
