/*
 * Removes its own game object one second after Start, using a coroutine that waits and then
 * destroys it.
 */
using UnityEngine;
using System.Collections;

public class ClearGarbage : MonoBehaviour {

	public float DelayTime;

	// Use this for initialization
	void Start () {
		DelayTime =1.0f;
		StartCoroutine (DestroyGarbage());
	}

	IEnumerator DestroyGarbage(){
		yield return new WaitForSeconds (DelayTime);
		Destroy (gameObject);
	}
	
}
