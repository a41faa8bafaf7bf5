using UnityEngine;

/// <summary>
/// The shooter enemy's turret. AdvancedAI enables it while the player is within ShootingDistance;
/// while enabled it faces the player and fires at most once every FireRate seconds.
/// </summary>
public class ScoutWeapon : MonoBehaviour
{
	public GameObject BulletPrefab;
	public float FireRate = 0.5f;

	private float nextFire;

	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (GameObject.Find ("Player").transform.position);

		if (Time.time > nextFire) {
			nextFire = Time.time + FireRate;
			Instantiate (BulletPrefab, transform.position, transform.rotation);
		}
	}
}
