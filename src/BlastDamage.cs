/*
 * When an Enemy-tagged collider enters this trigger nearer than BlastRadius units, calls
 * AddjustCurrentHealthEnemy(10, 0) on its EnemyHealth and logs the hit.
 */
using UnityEngine;

public class BlastDamage : MonoBehaviour
{
	public int BlastRadius;

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Enemy" && Vector3.Distance (other.transform.position, this.transform.position) < BlastRadius) {
			other.GetComponent<EnemyHealth> ().AddjustCurrentHealthEnemy (10, 0);
			
			Debug.Log ("The blast just hit " + other.gameObject.name + " real hard");
		}
	}
}
