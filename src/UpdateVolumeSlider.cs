/*
 * Each frame sets the attached slider to the global audio volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateVolumeSlider : MonoBehaviour {
	
	void Update () {
		GetComponent<Slider>().value = AudioListener.volume;
	}
}
