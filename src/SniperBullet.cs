/*
 * Moves forward at speed units per second each physics step and destroys itself on any collision,
 * spawning nothing.
 */
using UnityEngine;

public class SniperBullet : MonoBehaviour
{
	public float speed;

	void Start ()
	{
	
	}

	void OnCollisionEnter (Collision other)
	{
		Destroy (this.gameObject);
		Debug.Log ("Bullet impact!");
	}
	void FixedUpdate ()
	{
		transform.position += transform.forward * Time.deltaTime * speed;
	}
}
