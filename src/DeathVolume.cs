/*
 * Reloads the current scene whenever a Player-tagged collider enters this trigger.
 */
using UnityEngine;


public class DeathVolume : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		int CurrentSceneIndex = Application.loadedLevel;
		
		if(other.gameObject.tag == "Player"){
			Application.LoadLevel(CurrentSceneIndex);		
		}
	}
	
	
}
