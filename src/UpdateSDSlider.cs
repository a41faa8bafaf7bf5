/*
 * Each frame sets the attached slider to the global shadow distance.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateSDSlider : MonoBehaviour {

	void Update () {
		GetComponent<Slider>().value = QualitySettings.shadowDistance;
	}
}
