/*
 * Turns on both noise image effects on the player's FirstPersonCharacter child while the player is
 * inside this trigger, and turns them off on exit. Each handler looks the components up again from
 * the entering collider's transform, so that collider must own the child.
 */
using UnityEngine;

public class NoiseTrigger1 : MonoBehaviour {

	private UnityStandardAssets.ImageEffects.NoiseAndGrain Static;
	private UnityStandardAssets.ImageEffects.NoiseAndGrainB ScreenGlitch;

		void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.tag == "Player"){
			Static = other.transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrain>();
			ScreenGlitch = other.transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrainB>();
			Static.enabled = true;
			ScreenGlitch.enabled = true;
		}
	}
	void OnTriggerExit(Collider other){
		
		if(other.gameObject.tag == "Player"){
			Static = other.transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrain>();
			ScreenGlitch = other.transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrainB>();
			Static.enabled = false;
			ScreenGlitch.enabled = false;
		}
	}
}
