/*
 * Each frame, turns off whichever heavy, rifle and sniper shooting controllers sit on this object
 * when it has no parent, and turns them on when its parent is tagged PlayerWeaponHolder.
 */
using UnityEngine;

public class WeaponHeld : MonoBehaviour {
	Transform self;

	// Use this for initialization
	void Start ()
	{
		self = transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (self.parent == null) {
			if (GetComponent<HeavyShootingController> ()) {
				GetComponent<HeavyShootingController> ().enabled = false;
			}
			if (GetComponent<RifleShootingController>()) {
				GetComponent<RifleShootingController> ().enabled = false;
			}
			if (GetComponent<SniperShootingController>()) {
				GetComponent<SniperShootingController> ().enabled = false;
			}
		}
		// Under a parent with any other tag, the controllers are left as they are.
		if (self.parent != null) {
			// Only the tag is checked, so any parent carrying it enables firing.
			if (self.parent.tag == "PlayerWeaponHolder") {
				if (GetComponent<HeavyShootingController> ()) {
					GetComponent<HeavyShootingController> ().enabled = true;
				}
				if (GetComponent<RifleShootingController>()) {
					GetComponent<RifleShootingController> ().enabled = true;
				}
				if (GetComponent<SniperShootingController>()) {
					GetComponent<SniperShootingController> ().enabled = true;
				}
			}
		}
	}
}
