/*
 * Caches the Enemies object in Start. StartSimulation then enables its survival rules, disables
 * the start button and shows the deactivated panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartSurvival : MonoBehaviour {
	GameObject EnemyMechanic;

	public void Start(){
		EnemyMechanic = GameObject.Find("Enemies");
	}
	public void StartSimulation(){
		EnemyMechanic.GetComponent<SurvivalModeRules>().enabled = true;
		transform.FindChild ("Panel").FindChild ("Button").GetComponent<Button>().enabled=false;
		transform.FindChild ("PanelDeactivated").gameObject.SetActive(true);
	}
}
