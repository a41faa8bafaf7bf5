/*
 * Shows one weapon according to three UI toggles: slot 1 for the rifle, slot 2 for the sniper and
 * slot 3 for the heavy cannon. Start finds the holders, shooting controllers and toggles by name.
 * Update then calls WeaponToggle every frame, which activates the chosen holder and enables its
 * controller while deactivating and disabling the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponPick : MonoBehaviour
{
	private GameObject SniperGun;
	private SniperShootingController SniperGunScript;
	private GameObject RifleGun;
	private RifleShootingController RifleGunScript;
	private GameObject HeavyGun;
	private HeavyShootingController HeavyGunScript;

	private Toggle Weapon1;
	private Toggle Weapon2;
	private Toggle Weapon3;

	// Use this for initialization
	void Start ()
	{
		// GameObject.Find returns only active objects, so every holder, weapon and toggle named
		// here must be active when Start runs.
		SniperGun = GameObject.Find ("SniperHolder");
		SniperGunScript = GameObject.Find ("sniper_rifle").GetComponent<SniperShootingController> ();
		
		HeavyGun = GameObject.Find ("CannonHolder");
		HeavyGunScript = GameObject.Find ("standard_cannon").GetComponent<HeavyShootingController> ();
		
		RifleGun = GameObject.Find ("RifleHolder");
		RifleGunScript = GameObject.Find ("standard_rifle").GetComponent<RifleShootingController> ();

		Weapon1 = GameObject.Find ("WeaponSlot1").GetComponent<Toggle> ();
		Weapon2 = GameObject.Find ("WeaponSlot2").GetComponent<Toggle> ();
		Weapon3 = GameObject.Find ("WeaponSlot3").GetComponent<Toggle> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		WeaponToggle ();
	}

	public void WeaponToggle ()
	{
		// The checks run in slot order, so if several toggles are on, the last one checked wins;
		// if none is on, the previous state stays.
		if (Weapon1.isOn) {
			//heavy
			HeavyGun.SetActive (false);
			HeavyGunScript.enabled = false;

			//sniper
			SniperGun.SetActive (false);
			SniperGunScript.enabled = false;
			
			//rifle
			RifleGun.SetActive (true);
			RifleGunScript.enabled = true;

		}
		if (Weapon2.isOn) {
			//heavy
			HeavyGun.SetActive (false);
			HeavyGunScript.enabled = false;

			//sniper
			SniperGun.SetActive (true);
			SniperGunScript.enabled = true;

			//rifle
			RifleGun.SetActive (false);
			RifleGunScript.enabled = false;

		}
		if (Weapon3.isOn) {
			//heavy
			HeavyGun.SetActive (true);
			HeavyGunScript.enabled = true;

			//sniper
			SniperGun.SetActive (false);
			SniperGunScript.enabled = false;

			//rifle
			RifleGun.SetActive (false);
			RifleGunScript.enabled = false;

		}
	}
}
