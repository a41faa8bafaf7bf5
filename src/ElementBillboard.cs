using UnityEngine;

public class ElementBillboard : MonoBehaviour {
	/*
	 * Makes the element sprite face the player (or face away from the player when inverted).
	 */

	public GameObject Target;
	private GameObject InnerTarget;

	public bool Inverted;

	// Update is called once per frame
	void Update () {
		InnerTarget = GameObject.Find("Player");
		if(!Inverted){
			transform.LookAt(InnerTarget.transform.position);
		}

		if(Inverted){
			// 2*position - player is the player's position mirrored through this object, so the
			// sprite's forward axis points away from the player.
			transform.LookAt(2 * transform.position - InnerTarget.transform.position);
		}
	
	}
}
