/*
 * Shows the saved best score and best wave for the survival level chosen by sel_level. A coroutine
 * started in Start runs once per frame, so changing sel_level at runtime updates the texts on the
 * next frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SurvivalLobbyScoring : MonoBehaviour {

	Text MaxScoreDisplay;
	Text MaxWaveDisplay;
	int MaxScore;
	int MaxWave;

	public Level sel_level;
	public enum Level{one,two,three}
	
	// Use this for initialization
	void Start () {
		MaxScoreDisplay = transform.FindChild ("HighestScore").GetComponent<Text>();
		MaxWaveDisplay = transform.FindChild ("MaxWave").GetComponent<Text>();
		// Started by name, so StopCoroutine with the same string can end it.
		StartCoroutine ("SelectedLevel");
	}

	//replaces unity Update function. runs as same rate as Update, but ensures that it doesnt disrupt the internals of Update
	//reference: http://docs.unity3d.com/ScriptReference/MonoBehaviour.html

	IEnumerator SelectedLevel(){
		while(true){

			switch (sel_level){
				case Level.one:
					LevelOne();
					break;
				case Level.two:
					LevelTwo();
					break;
				case Level.three:
					LevelThree();
					break;
			}	

			yield return null;
		}
	}

	void LevelOne(){
		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unplayed level shows
		// 0 for both values.
		MaxScore = PlayerPrefs.GetInt("Survival_1_MaxScore");
		MaxWave = PlayerPrefs.GetInt("Survival_1_MaxWave");
		MaxScoreDisplay.text = MaxScore.ToString();
		MaxWaveDisplay.text = MaxWave.ToString();
	}
	void LevelTwo(){
		MaxScore = PlayerPrefs.GetInt("Survival_2_MaxScore");
		MaxWave = PlayerPrefs.GetInt("Survival_2_MaxWave");
		MaxScoreDisplay.text = MaxScore.ToString();
		MaxWaveDisplay.text = MaxWave.ToString();
	}
	void LevelThree(){
		MaxScore = PlayerPrefs.GetInt("Survival_3_MaxScore");
		MaxWave = PlayerPrefs.GetInt("Survival_3_MaxWave");
		MaxScoreDisplay.text = MaxScore.ToString();
		MaxWaveDisplay.text = MaxWave.ToString();
	}




}
