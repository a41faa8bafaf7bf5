/*
 * Runs the cannon's ammo: a four-round clip refilled from the AmmoMeter reserve on Reload, and
 * fired with Fire1 no more than once per FireRate seconds. Update redraws the HUD counter and clip
 * meter, handles reload and then calls HeavyWeaponShooting, which spawns BulletPrefab at the spawn
 * point and spends one round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;


/// <summary>
/// Start and Update also run in the editor, so the scene objects looked up by name must exist there
/// too.
/// </summary>
[ExecuteInEditMode]
public class HeavyShootingController : MonoBehaviour
{
	private bool IsShooting;
	private CharacterController PlayerMotion;
	private FirstPersonController PlayerController;
	private Transform self;

	/// <summary>
	/// Meter share for each round: 4 rounds × 0.25 fills the meter to 1.0.
	/// </summary>
	private float FillPerRound = 0.25f;

	public GameObject BulletPrefab;
	private AudioSource ShootingFX;
	private AudioSource EmptyGunFX;
	private Transform bulletSpawn;
	private Image ClipMeter;
	private Text AmmoHUD;
	public float FireRate = 0.5f;

	[Range (0, 10)]
	public int AmmoMeter;
	[Range (0, 4)]
	public int ClipAmount;

	private float nextFire;

	// Use this for initialization
	void Start ()
	{
		IsShooting = false;

		PlayerController = GameObject.Find ("Player").GetComponent<FirstPersonController> ();
		PlayerMotion = GameObject.Find ("Player").GetComponent <CharacterController> ();
		self = transform;
		ShootingFX = GameObject.Find ("Cannon Sound").GetComponent<AudioSource> ();
		EmptyGunFX = GameObject.Find ("Empty Cannon").GetComponent<AudioSource> ();
		bulletSpawn = transform.FindChild ("HeavyBulletSpawn");
		ClipMeter = transform.FindChild ("heavyWeaponCanvas").FindChild ("HeavyWeaponClipFrame").FindChild ("HeavyWeaponClipFill").GetComponent<Image> ();
		AmmoHUD = GameObject.Find ("AmmoSlot1Meter").GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		AmmoHUD.text = AmmoMeter.ToString ();

		// Rebuilt from ClipAmount every frame so the fill follows the round count; for example, 3
		// rounds give 0.75.
		ClipMeter.fillAmount = ClipAmount * FillPerRound;

		if (AmmoMeter < 0) {
			AmmoMeter = 0;
		}
		if (ClipAmount < 0) {
			ClipAmount = 0;
		}
		if (ClipAmount == 4 && CrossPlatformInputManager.GetButtonDown ("Reload")) {
			EmptyGunFX.Play ();
		}
		// Moves rounds one at a time until the clip is full or the reserve is empty; for example,
		// clip 1 and reserve 2 end as clip 3 and reserve 0.
		if (ClipAmount < 4 && AmmoMeter > 0 && CrossPlatformInputManager.GetButtonDown ("Reload")) {
			while (ClipAmount < 4 && AmmoMeter > 0) {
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
		// GetButtonDown is true only on the frame of the press, so holding Fire1 fires once, and
		// nextFire blocks the next shot for FireRate seconds.
		if (CrossPlatformInputManager.GetButtonDown ("Fire1") && Time.time > nextFire) {
			nextFire = Time.time + FireRate;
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
		// The fill was set to ClipAmount × 0.25 this frame, so firing the last round gives 0.25 −
		// 0.25 = 0 and the empty sound plays right after the shot.
		if (ClipMeter.fillAmount == 0) {
			EmptyGunFX.Play ();
		}
	}
}
