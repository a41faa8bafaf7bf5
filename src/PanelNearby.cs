/*
 * Shows this object's Canvas only while the Player object is within 5 units, checked every frame.
 */
using UnityEngine;

public class PanelNearby : MonoBehaviour {

	void Update () {
		if(Vector3.Distance(transform.position, GameObject.Find("Player").transform.position) < 5){
			GetComponent<Canvas>().enabled = true;
		}
		else{
			GetComponent<Canvas>().enabled = false;
		}
	}
}
