/*
 * Each frame, picks the cannon's Animation clip from the Player's CharacterController velocity and
 * its FirstPersonController walking and jumping flags. It also switches off the
 * HeavyShootingController on this object while the player sprints.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class CannonAnimator : MonoBehaviour
{
	Transform self;
	private CharacterController PlayerMotion;
	private FirstPersonController PlayerController;
	HeavyShootingController HeavyShooting;

	// Use this for initialization
	void Start ()
	{
		PlayerController = GameObject.Find ("Player").GetComponent<FirstPersonController> ();
		PlayerMotion = GameObject.Find ("Player").GetComponent <CharacterController> ();
		HeavyShooting = GetComponent<HeavyShootingController>();
	}

	// Update is called once per frame
	void Update ()
	{
		if (PlayerMotion.velocity == Vector3.zero) {
			GetComponent<Animation> ().Play ("WeaponIdle");
		}
		if (PlayerMotion.velocity != Vector3.zero && GameObject.Find ("Player").GetComponent<FirstPersonController> ().m_IsWalking && !PlayerController.m_Jumping) {
			GetComponent<Animation> ().Play ("WeaponWalking");
		}
		// Moving, not walking and not jumping counts as sprinting. Every other case, idle and
		// mid-jump included, turns shooting back on, so the enabled flag is rewritten every frame.
		if (PlayerMotion.velocity != Vector3.zero && !GameObject.Find ("Player").GetComponent<FirstPersonController> ().m_IsWalking && !PlayerController.m_Jumping) {
			GetComponent<Animation> ().Play ("WeaponSprint");
			HeavyShooting.enabled = false;
		} else {
			HeavyShooting.enabled = true;
		}
	}
}
