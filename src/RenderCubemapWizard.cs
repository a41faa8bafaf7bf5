/*
 * Component with a single empty method and no other behaviour.
 */
using UnityEngine;

public class RenderCubemapWizard : MonoBehaviour {

	void start () {
	
	}
}
