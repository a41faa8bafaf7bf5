using UnityEngine;

/// <summary>
/// Omni crate Powerup script
/// A combination of the health and ammo powerups, with larger amounts
/// </summary>
public class OmniCrate : MonoBehaviour {
	
	/// <summary>
	/// Detects a collider coming in contact with the OmniCrate
	/// </summary>
	/// <param name="other">Collider other</param>
	void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.tag == "Player"){

			// Gives 30 health and twice the ammo crate amounts (rifle +40, cannon +4, sniper +10),
			// each weapon only if it is present.
			GameObject.Find("Player").GetComponent<PlayerHealth>().AddjustCurrentHealth(0,30);

			if(GameObject.Find("standard_rifle")){
				GameObject.Find("standard_rifle").GetComponent<RifleShootingController>().AmmoMeter += 40;
			}
			if(GameObject.Find("standard_cannon")){
				GameObject.Find("standard_cannon").GetComponent<HeavyShootingController>().AmmoMeter += 4;
			}
			if(GameObject.Find("sniper_rifle")){
				GameObject.Find("sniper_rifle").GetComponent<SniperShootingController>().AmmoMeter += 10;
			}
			
			Destroy(gameObject);
		}
	}
}
