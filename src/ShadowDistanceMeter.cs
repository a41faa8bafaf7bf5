/*
 * Each frame finds the ShadowDistCount text and shows the current global shadow distance in it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowDistanceMeter : MonoBehaviour {
	
	Text ShadowDistanceText;

	public void Update(){
		ShadowDistanceText = GameObject.Find("ShadowDistCount").GetComponent<Text>();
		ShadowDistanceText.text = QualitySettings.shadowDistance.ToString ();
	}
}
