/*
 * When Fire1 is pressed, fires BulletPrefab from a spawn point found by a fixed path under Player,
 * with a three-second cooldown held in nextFire.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class ShootingController : MonoBehaviour
{
	public GameObject BulletPrefab;
	private AudioSource ShootingFX;
	private Transform bulletSpawn;
	private float nextFire;
	

	// Use this for initialization
	void Start ()
	{

		ShootingFX = GameObject.Find ("cannon sound").GetComponent<AudioSource> ();
		bulletSpawn = GameObject.Find ("Player").transform.FindChild ("FirstPersonCharacter").FindChild("CannonHolder").FindChild ("standard_cannon").FindChild ("BulletSpawn");
	}
	// Update is called once per frame
	void Update ()
	{
		// The root-name check allows firing only while the spawn point is still inside the Player
		// hierarchy. nextFire starts at 0, so the first press fires at once.
		if (CrossPlatformInputManager.GetButtonDown ("Fire1") && bulletSpawn.root.name == "Player" && Time.time >= nextFire) {
			HeavyWeaponShooting ();
			StartCoroutine (HeavyWeaponCooldown ());
		}
	}

	public void HeavyWeaponShooting ()
	{
		ShootingFX.Play ();
		
		Instantiate (BulletPrefab, bulletSpawn.position, bulletSpawn.rotation);
	}

	IEnumerator HeavyWeaponCooldown ()
	{
		// No shot until the three seconds are over.
		nextFire = Time.time + 3f;
		yield return new WaitForSeconds (3f);
	}
}
