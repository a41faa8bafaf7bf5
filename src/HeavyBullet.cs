/*
 * Moves forward at speed units per second each physics step; on any collision it spawns
 * DetonationFX where it is and destroys itself.
 */
using UnityEngine;

public class HeavyBullet : MonoBehaviour
{
	public float speed;

	public GameObject DetonationFX;

	void Start ()
	{
	
	}

	void OnCollisionEnter (Collision other)
	{
		Instantiate (DetonationFX, transform.position, transform.rotation);
		Destroy (this.gameObject);
		Debug.Log ("Bullet impact!");
	}
	void FixedUpdate ()
	{
		transform.position += transform.forward * Time.deltaTime * speed;
	}
}
