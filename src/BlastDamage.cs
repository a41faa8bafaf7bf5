using UnityEngine;

public class BlastDamage : MonoBehaviour
{
	private EnemyHealth damage;
	public int BlastRadius;

	void OnTriggerEnter (Collider other)
	{
		// Distance is measured between object centres, so entering the trigger alone does not
		// guarantee a hit.
		if (other.gameObject.tag == "Enemy" && Vector3.Distance (other.transform.position, this.transform.position) < BlastRadius) {
			damage = other.GetComponent<EnemyHealth> ();
			damage.AddjustCurrentHealthEnemy (10, 0);
			
			Debug.Log ("The blast just hit " + other.gameObject.name + " real hard");
		}
	}
}
