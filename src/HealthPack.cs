using UnityEngine;

/// <summary>
/// Health pack.
/// </summary>
public class HealthPack : MonoBehaviour {
	
	/// <summary>
	/// Will register to unity there is a collision between the healthpack and the player
	/// </summary>
	/// <param name="other">refer to documentation to Collider method</param>
	void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.tag == "Player"){
			// Heals 20 through PlayerHealth, which caps health at 100, and then removes the pack.
			GameObject.Find("Player").GetComponent<PlayerHealth>().AddjustCurrentHealth(0,20);	
			Destroy(gameObject);
			
		}
		
	}
}
