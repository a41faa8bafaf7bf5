using UnityEngine;

/// <summary>
/// Adds ammo to the player's weapons and destroys the ammo crate once the player collides with it in game
/// </summary>
public class AmmoCrate : MonoBehaviour {

	/// <summary>
	/// If the ammo Crate collides with player
	/// </summary>
	/// <param name="other">refer to Collider property</param>
	void OnTriggerEnter (Collider other) {
	
		if(other.gameObject.tag == "Player"){

			// Each weapon gets ammo only if it is present in the scene: rifle +20, cannon +2,
			// sniper +5. No cap is applied here.
			if(GameObject.Find("standard_rifle")){
				GameObject.Find("standard_rifle").GetComponent<RifleShootingController>().AmmoMeter += 20;
			}
			if(GameObject.Find("standard_cannon")){
				GameObject.Find("standard_cannon").GetComponent<HeavyShootingController>().AmmoMeter += 2;
			}
			if(GameObject.Find("sniper_rifle")){
				GameObject.Find("sniper_rifle").GetComponent<SniperShootingController>().AmmoMeter += 5;
			}

			Destroy(gameObject);
		}
	}
}
