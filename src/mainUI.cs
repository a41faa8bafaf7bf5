using UnityEngine;

public class mainUI : MonoBehaviour
{

	public AudioSource ClickSound;

	GameObject SettingsPanel;

	// Use this for initialization
	void Start ()
	{
		// Transform.FindChild also finds inactive children, so the panel can be hidden here and
		// shown later.
		SettingsPanel = transform.FindChild ("MainMenu_GraphicsPanel").gameObject;
		SettingsPanel.SetActive (false);
	}

	public void StartLevel () //use this for the play button
	{
		ClickSound.Play ();
		// Builds the scene name "Derelict_Level_1".
		Application.LoadLevel ("Derelict_Level_" + "1");
	}

	public void StartSurvival () //use this for a survival/solo mode button
	{
		ClickSound.Play ();
		Application.LoadLevel ("Survival_MainMenu");
	}

	public void MultiplayerTest () //use this for the multiplayer button
	{
		ClickSound.Play ();
		// Loads by build index, not by scene name.
		Application.LoadLevel (2);
	}

	public void CloseApp () //use this with the exit button
	{
		Application.Quit ();
	}

	public void MainSettings (bool state) //use this for the settings button
	{
		SettingsPanel.SetActive (state);
	}
}
