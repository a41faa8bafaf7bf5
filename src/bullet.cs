/*
 * Moves forward at the speed of 50 set in Start. It destroys itself on hitting an Environment- or
 * Enemy-tagged object, or once it is more than 50 units from the Player-tagged object.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	private float speed;
	// Use this for initialization
	void Start () {
		speed = 50f;
		}
	void OnCollisionEnter (Collision other)
	{
		if(other.gameObject.tag == "Environment"){
			Destroy (this.gameObject);
		}
		if(other.gameObject.tag == "Enemy"){
			Destroy (this.gameObject);
		}

	}




	void FixedUpdate(){
		transform.position += transform.forward * Time.deltaTime * speed;
		float rangeFinder = Vector3.Distance (GameObject.FindWithTag ("Player").transform.position, this.transform.position);
		if (rangeFinder > 50) {
			Destroy (this.gameObject);
			Debug.Log("Object destroyed");
		}
	}
}
