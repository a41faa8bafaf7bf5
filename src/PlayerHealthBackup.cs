/*
 * Keeps one health value that each AddjustCurrentHealth call lowers by adj. Each call updates the
 * bar fill, tints the bar at 50 and again at 25 or below, and reloads the scene at 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBackup : MonoBehaviour {

	Image healthBar;
	
	public float maxHealth = 100f;
	public float curHealth = 100f;
	
	// Use this for initialization
	void Start () {
		healthBar = GameObject.Find("HealthBarFill").GetComponent<Image>();
	}
	
	public void AddjustCurrentHealth(int adj){
		int CurrentSceneIndex = Application.loadedLevel;
		curHealth -= adj;
		healthBar.fillAmount = curHealth / maxHealth;

		
		if(curHealth <= 50){
			healthBar.color = new Color32(174, 167, 112, 255);
		}
		if(curHealth <= 25){
			healthBar.color = new Color32(174, 112, 112, 255);
		}
		if(curHealth <= 0){
			Application.LoadLevel(CurrentSceneIndex);
		}
	}
}
