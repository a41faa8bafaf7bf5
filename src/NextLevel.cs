using UnityEngine;

public class NextLevel : MonoBehaviour {
	
	void OnTriggerEnter (Collider other) {
		int CurrentSceneIndex = Application.loadedLevel;
		// This fires for any entering collider, not only the Player. A scene must exist at build
		// index current+1.
		Application.LoadLevel(CurrentSceneIndex+1);

	}
}
