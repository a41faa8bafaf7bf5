/*
 * Manages the rifle's ammo: a twenty-round clip filled from the AmmoMeter reserve on Reload, fired
 * with Fire1 no more than once per FireRate seconds. Update keeps the HUD counter and clip meter
 * in step with the counts, handles reload, then plays the shooting clip and calls
 * HeavyWeaponShooting to spawn BulletPrefab and spend a round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;


/// <summary>
/// Start and Update also run in the editor, so the named scene objects and child transforms have to
/// be present there.
/// </summary>
[ExecuteInEditMode]
public class RifleShootingController : MonoBehaviour
{
	private bool IsShooting;
	private CharacterController PlayerMotion;
	private FirstPersonController PlayerController;
	private Transform self;

	/// <summary>
	/// 20 rounds × 0.05 make a full meter of 1.0.
	/// </summary>
	private float FillPerRound = 0.05f;

	public GameObject BulletPrefab;
	private AudioSource ShootingFX;
	private AudioSource EmptyGunFX;
	private Transform bulletSpawn;
	private Image ClipMeter;
	private Text AmmoHUD;
	public float FireRate = 0.5f;

	[Range (0, 240)]
	public int AmmoMeter;
	[Range (0, 20)]
	public int ClipAmount;

	private float nextFire;

	// Use this for initialization
	void Start ()
	{
		IsShooting = false;
		
		PlayerController = GameObject.Find ("Player").GetComponent<FirstPersonController> ();
		PlayerMotion = GameObject.Find ("Player").GetComponent <CharacterController> ();
		self = transform;
		ShootingFX = GameObject.Find ("Rifle Sound").GetComponent<AudioSource> ();
		EmptyGunFX = GameObject.Find ("Empty Rifle").GetComponent<AudioSource> ();
		bulletSpawn = transform.FindChild ("RifleBulletSpawn");
		ClipMeter = transform.FindChild ("RifleWeaponCanvas").FindChild ("RifleWeaponClipFrame").FindChild ("RifleWeaponClipFill").GetComponent<Image> ();
		AmmoHUD = GameObject.Find ("AmmoSlot1Meter").GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		AmmoHUD.text = AmmoMeter.ToString ();

		// The fill comes from ClipAmount every frame; for example, 12 rounds show 0.6.
		ClipMeter.fillAmount = ClipAmount * FillPerRound;

		if (AmmoMeter < 0) {
			AmmoMeter = 0;
		}
		if (ClipAmount < 0) {
			ClipAmount = 0;
		}
		if (ClipAmount == 20 && CrossPlatformInputManager.GetButtonDown ("Reload")) {
			EmptyGunFX.Play ();
		}
		if (ClipAmount < 20 && AmmoMeter > 0 && CrossPlatformInputManager.GetButtonDown ("Reload")) {
			// Tops the clip up one round at a time from the reserve; for example, clip 15 and
			// reserve 3 end as clip 18 and reserve 0.
			while (ClipAmount < 20 && AmmoMeter > 0) {
				ClipAmount += 1;
				AmmoMeter -= 1;
				ClipMeter.fillAmount = ClipAmount * FillPerRound;
			}
		}
		else if (AmmoMeter == 0 && CrossPlatformInputManager.GetButtonDown ("Reload")) {
			EmptyGunFX.Play ();
		}
		if (CrossPlatformInputManager.GetButtonDown ("Fire1")) {
			IsShooting = true;
		} else {
			IsShooting = false;
		}
		if (CrossPlatformInputManager.GetButtonDown ("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + FireRate;
			// The shooting clip plays on every accepted press, even when the clip is empty and no
			// bullet is spawned.
			GetComponent<Animation> ().Play ("WeaponShooting");
			HeavyWeaponShooting ();
		}

	}

	public void HeavyWeaponShooting ()
	{
		if (ClipMeter.fillAmount > 0) {
			ShootingFX.Play ();
			
			Instantiate (BulletPrefab, bulletSpawn.position, bulletSpawn.rotation); 
			ClipMeter.fillAmount -= FillPerRound;
			ClipAmount -= 1;
		}
		// With one round left, the fill is 0.05 from this frame's rebuild, and firing subtracts
		// 0.05 to reach exactly 0, which triggers the empty sound.
		if (ClipMeter.fillAmount == 0) {
			EmptyGunFX.Play ();
		}
	}
}
