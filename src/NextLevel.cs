using UnityEngine;

public class NextLevel : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player"){
			int CurrentSceneIndex = Application.loadedLevel;
			// A scene must exist at build index current+1.
			Application.LoadLevel(CurrentSceneIndex+1);
		}

	}
}
