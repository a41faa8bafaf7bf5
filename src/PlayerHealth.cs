/*
 * Tracks the player's health and subtracts fixed damage, chosen by tag, for collisions and blast
 * triggers. It also drives the health bar fill, tint, sounds and death reload. Every change goes
 * through AddjustCurrentHealth, which Update also calls with zeros each frame to reapply the
 * clamp, tint and death check.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Update also runs in the editor, so the bar follows edits to CurHealth.
/// </summary>
[ExecuteInEditMode]

public class PlayerHealth : MonoBehaviour {

	Image healthBar;
	public Object MoanSound;
	public Object HealthGainSound;

	float MaxHealth = 100f;
	
	[Range(0,100)]
	public float CurHealth = 100f;
	
	// Use this for initialization
	void Start () {
		healthBar = GameObject.Find("HealthBarFill").GetComponent<Image>();
	}
	
	void OnCollisionEnter(Collision Hit){
		if(Hit.gameObject.tag =="Enemy"){
			AddjustCurrentHealth(5,0);
		}
		if(Hit.gameObject.tag =="Projectile"){
			AddjustCurrentHealth(5,0);
		}
		if(Hit.gameObject.tag =="Sniper Projectile"){
			AddjustCurrentHealth(10,0);
		}
		if(Hit.gameObject.tag =="Rifle Projectile"){
			AddjustCurrentHealth(5,0);
		}
					
	}

	void OnTriggerEnter(Collider blast){
		if(blast.gameObject.tag == "Heavy Projectile"){
			AddjustCurrentHealth(20,0);
		}
	}

	public void AddjustCurrentHealth(int healthDecrease, int healthIncrease){

		CurHealth -= healthDecrease;
		CurHealth += healthIncrease;	

		// If one call both damages and heals, only the heal sound plays, because the second clip
		// replaces the first before playing.
		if(healthDecrease != 0){
			transform.FindChild ("SoundGallery").GetComponent<AudioSource>().clip = MoanSound as AudioClip;
			transform.FindChild ("SoundGallery").GetComponent<AudioSource>().Play();
		}

		if(healthIncrease != 0){
			transform.FindChild ("SoundGallery").GetComponent<AudioSource>().clip = HealthGainSound as AudioClip;
			transform.FindChild ("SoundGallery").GetComponent<AudioSource>().Play();
		}

		// Only the upper bound is clamped; at 0 or below, the scene reloads instead.
		if(CurHealth > MaxHealth ){
			CurHealth = MaxHealth;
		}

		//Set Colours		
		if(CurHealth > 50 ){
			healthBar.color = new Color32(119, 174, 112, 150);
		}
		if(CurHealth <= 50 ){
			healthBar.color = new Color32(174, 167, 112, 150);
		}
		if(CurHealth <= 25 ){
			healthBar.color = new Color32(174, 112, 112, 150);
		}
		if(CurHealth <= 0 ){
			int CurrentSceneIndex = Application.loadedLevel;
			Application.LoadLevel(CurrentSceneIndex);
		}	
	}
	
	// Update is called once per frame
	void Update () {
		healthBar.fillAmount = CurHealth / MaxHealth; 

		AddjustCurrentHealth(0,0);
	}

}
