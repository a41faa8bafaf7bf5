/*
 * Shows the global volume as a percentage, so 0.5 appears as 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolumeMeter : MonoBehaviour {

	Text VolumeText;
	
	public void Update(){
		VolumeText = GetComponent <Text>();
		VolumeText.text = (AudioListener.volume*100).ToString ();

	}
}
