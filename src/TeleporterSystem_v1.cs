/*
 * Moves the transform of any entering collider to this object's Exit child.
 */
using UnityEngine;

public class TeleporterSystem_v1 : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
			other.transform.position = gameObject.transform.FindChild("Exit").transform.position;
		
	}

}
