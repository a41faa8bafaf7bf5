using UnityEngine;
using UnityEngine.UI;

public class EnemiesLeftCount : MonoBehaviour {
	Text EnemyCountText;
	GameObject[] EnemyCount;
	
	// Use this for initialization
	void Start () {
		EnemyCountText = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Counts Enemy-tagged objects again every frame, so the text tracks spawns and kills as
		// they happen.
		EnemyCount = GameObject.FindGameObjectsWithTag ("Enemy");
		EnemyCountText.text = EnemyCount.Length.ToString ();
	}

}
