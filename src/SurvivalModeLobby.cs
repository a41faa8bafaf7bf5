using UnityEngine;

public class SurvivalModeLobby : MonoBehaviour {

	public AudioSource ClickSound;
	GameObject Level_Locked;
	GameObject Level01_Data;
	GameObject Level02_Data;
	GameObject Level03_Data;
	// Use this for initialization
	public void Start () {
		Level01_Data = GameObject.Find ("Level_1");
		Level02_Data = GameObject.Find ("Level_2");
		Level03_Data = GameObject.Find ("Level_3");
		Level_Locked = GameObject.Find ("Level_Locked");

		// These objects are found before being deactivated, because GameObject.Find cannot locate
		// inactive objects. Only the Level_1 data starts visible.
		Level_Locked.SetActive (false);
		Level02_Data.SetActive (false);
		Level03_Data.SetActive (false);

	}
	
	//Function to start the selected Level. Level Scene must be included in the buildSettings
	public void StartLevelOne(){
		ClickSound.Play ();
		// The name resolves to Derelict_Survival_1; the other two buttons load _2 and _3.
		Application.LoadLevel ("Derelict_Survival_"+1);
	}
	
	public void StartLevelTwo(){
		ClickSound.Play();
		Application.LoadLevel ("Derelict_Survival_"+2);
	}
	
	public void StartLevelThree(){
		ClickSound.Play();
		Application.LoadLevel ("Derelict_Survival_"+3);
	}

	public void MainMenu(){
		ClickSound.Play();
		// Loads build index 0 by number, not by name.
		Application.LoadLevel (0);
	}

	//lock or unlock levels
	public void LevelLocked(bool state){
		Level_Locked.SetActive (state);
	}

	//togglabe level lobby data for every level
	// lobby scoring data are stored in button object
	public void Level01_Toggle(bool state){
		Level01_Data.SetActive (state);
	}

	public void Level02_Toggle(bool state){
		Level02_Data.SetActive (state);
	}

	public void Level03_Toggle(bool state){
		Level03_Data.SetActive (state);
	}
}
