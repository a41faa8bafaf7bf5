/*
 * While the Sprint toggle is on, the player runs and the SprintFill bar drains by 0.1 per step
 * while moving; when the bar empties, the toggle turns off. While the toggle is off, the player
 * walks and the bar refills by 0.1 per step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;


public class PlayerSprint : MonoBehaviour {

	float ReferenceTime;
	public float SprintTime = 0.1f;
	public float SprintRecoveryTime = 0.1f;
	CharacterController PlayerMotion;
	
	// Use this for initialization
	void Start () {
		PlayerMotion = GameObject.Find ("Player").GetComponent<CharacterController>();
	}

	// Update is called once per frame
	void Update () {
		SprintControl();
	}

	void SprintControl(){
	
		if(GameObject.Find("Sprint").GetComponent<Toggle>().isOn){
			GameObject.Find ("Player").GetComponent<FirstPersonController>().m_IsWalking = false;	
			// Time.time is fixed within a frame, so for a non-negative SprintTime, one step moves
			// ReferenceTime past it and the loop stops. With SprintTime 0.1, a full bar empties in
			// ten steps, about one second.
			while(GameObject.Find ("SprintFill").GetComponent<Image>().fillAmount > 0.0f && Time.time >ReferenceTime && PlayerMotion.velocity != Vector3.zero){
				ReferenceTime = Time.time + SprintTime;
				GameObject.Find ("SprintFill").GetComponent<Image>().fillAmount -= 0.1f;
			}
			if(GameObject.Find ("SprintFill").GetComponent<Image>().fillAmount <= 0){
				GameObject.Find("Sprint").GetComponent<Toggle>().isOn = false;
			}
		
		}
		if(!GameObject.Find("Sprint").GetComponent<Toggle>().isOn){
			GameObject.Find ("Player").GetComponent<FirstPersonController>().m_IsWalking = true;
			while( GameObject.Find ("SprintFill").GetComponent<Image>().fillAmount < 1 && Time.time > ReferenceTime){
				ReferenceTime = Time.time + SprintRecoveryTime;
				GameObject.Find ("SprintFill").GetComponent<Image>().fillAmount += 0.1f;
			}

		}
		
		
	}
	
}
