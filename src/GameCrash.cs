/*
 * Loads scene 0 when a Player-tagged collider enters; the countdown starts at zero, so the first
 * entry triggers the load at once.
 */
using UnityEngine;

public class GameCrash : MonoBehaviour {
	float SupportTime;
	public float WaitingTime =5;

	void OnTriggerEnter (Collider other) {
	
		if(other.gameObject.tag == "Player"){
			if(SupportTime>0){
				SupportTime -= Time.deltaTime;
			}
			if(SupportTime<0){
				SupportTime = 0;
			}
			if(SupportTime == 0){
				Application.LoadLevel(0);
				SupportTime = WaitingTime;
			}
		}
	}
}
