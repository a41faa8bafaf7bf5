/*
 * Handles the pause, scene navigation and settings buttons. Pausing sets the time scale to zero
 * and hides the gameplay canvases behind the pause canvas, and resuming reverses both. Every scene
 * change first restores the time scale to 1, because the value is global and is kept across loads.
 * The remaining methods write engine-wide quality, shadow, wireframe, volume and camera-effect
 * settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {
	
	public void MenuCall(){
		
		// A zero time scale stops time-scaled motion and timers, but Update still runs.
		Time.timeScale = 0; 
		GameObject.Find ("PauseCanvas").GetComponent<Canvas>().enabled = true;
		GameObject.Find ("CustomController").GetComponent<Canvas>().enabled = false;
		GameObject.Find ("FpsPauseButton").GetComponent<Canvas>().enabled = false;
		// The survival UI is optional, so it is looked up before it is hidden.
		if(GameObject.Find ("SurvivalModeUI")){
			GameObject.Find ("SurvivalModeUI").GetComponent<Canvas>().enabled = false;
		}
		
	}

	public void ResumeButton(){
		Time.timeScale = 1;
		GameObject.Find ("PauseCanvas").GetComponent<Canvas>().enabled = false;
		GameObject.Find ("CustomController").GetComponent<Canvas>().enabled = true;
		GameObject.Find ("FpsPauseButton").GetComponent<Canvas>().enabled = true;
		if(GameObject.Find ("SurvivalModeUI")){
			GameObject.Find ("SurvivalModeUI").GetComponent<Canvas>().enabled = true;
		}
	}
	
	public void MainMenu(){
		Time.timeScale =1;
		SceneManager.LoadScene (0);
	}
	
	public void SurvivalMainMenu(){
		Time.timeScale =1;
		SceneManager.LoadScene("Survival_MainMenu");
	}
	
	public void RestartLevel(){
		int CurrentSceneIndex = Application.loadedLevel;
		Time.timeScale =1;
		Application.LoadLevel (CurrentSceneIndex);
	}
	
	public void CloseApp(){
		Application.Quit ();
	}
	
	//Graphics Setting toggles
	public void FastestGraphics(){
		// Indices select the project's quality levels in order, and true also applies the costly
		// changes.
		QualitySettings.SetQualityLevel(0,true);
	}
	
	public void FastGraphics(){
		QualitySettings.SetQualityLevel(1,true);
	}
	
	public void SimpleGraphics(){
		QualitySettings.SetQualityLevel(2,true);
	}
	
	public void GoodGraphics(){
		QualitySettings.SetQualityLevel(3,true);
	}
	
	public void BeautifulGrahpics(){
		QualitySettings.SetQualityLevel(4,true);
	}
	
	public void FantasticGraphics(){
		QualitySettings.SetQualityLevel(5,true);
	}
	
	public void WireframeOn(){
		GL.wireframe = true;
	}
	
	public void WireframeOff(){
		GL.wireframe = false;
	}
	
	public void WireFrameToggle(bool wireOnOff){
		GL.wireframe = wireOnOff;
	}

	//ShadowDistance
	public void ShadowDistance(float shadowDist){
		QualitySettings.shadowDistance = shadowDist;
	}

	//Volume Control

	public void soundVolume(float audioVol){
		// AudioListener.volume is global and ranges from 0 to 1.
		AudioListener.volume = audioVol;
	}
	
	//Noise Effect
	public void ScreenNoiseToggle (bool noiseFX){
		// Both noise effects share one flag, so they are always on or off together.
		GameObject.Find("Player").transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrain>().enabled = noiseFX;
		GameObject.Find("Player").transform.FindChild("FirstPersonCharacter").GetComponent<UnityStandardAssets.ImageEffects.NoiseAndGrainB>().enabled = noiseFX;
		}

	public void AmbientOcclusionToggle(bool AOC){
		GameObject.Find ("Player").transform.FindChild("FirstPersonCharacter").GetComponent<SSAOEffect>().enabled = AOC;
	}

	//Ground Fix Toggle
	public void GroundFixToggle(bool state){
	}	
	
	public void Start () {
	}
	
	public void Update(){
	}
}
