using UnityEngine;
using UnityEngine.UI;

public class VolumeMeter : MonoBehaviour {

	Text GetVolume;
	float CurrentVolume;	
	string MeterFormat = "{0}";
	
	public void Update(){
		GetVolume = GetComponent <Text>();
		// Shown as a percentage; for example, a volume of 0.5 displays as 50.
		CurrentVolume = AudioListener.volume*100;
		MeterFormat = CurrentVolume.ToString ();
		GetVolume.text = MeterFormat;

	}
}
