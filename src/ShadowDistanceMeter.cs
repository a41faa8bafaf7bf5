using UnityEngine;
using UnityEngine.UI;

public class ShadowDistanceMeter : MonoBehaviour {
	
	Text GetShadowDistance;
	float CurrentShadowQuality;	
	string MeterFormat = "{0}";

	public void Update(){
		// The label is found by name and the value read every frame, so changes from the slider or
		// from code both show.
		GetShadowDistance = GameObject.Find("ShadowDistCount").GetComponent<Text>();
		CurrentShadowQuality = QualitySettings.shadowDistance;
		MeterFormat = CurrentShadowQuality.ToString ();
		GetShadowDistance.text = MeterFormat;
	}
}
