/*
 * Spawns random Items here only while no Enemy-tagged objects remain: the first spawn comes at
 * once, then one every RespawnTime seconds.
 */
using UnityEngine;

public class SurvivalItemSpawn : MonoBehaviour {
	public GameObject[] Items;
	public GameObject[] EnemyCount;
	public GameObject[] ItemCount;
	
	float SupportTime;
	public float RespawnTime = 10f;
	
	void Update () {

		EnemyCount = GameObject.FindGameObjectsWithTag ("Enemy");
		ItemCount = GameObject.FindGameObjectsWithTag ("Powerup");
			
		if(EnemyCount.Length == 0){
			ItemSpawning();
		}
	}
	
	public void ItemSpawning(){
		// The countdown only runs while this method is called, so it pauses whenever enemies are
		// present.
		if(SupportTime>0){
			SupportTime -= Time.deltaTime;
		}
		if(SupportTime<0){
			SupportTime = 0;
		}
		if(SupportTime == 0){
			Instantiate(Items[Random.Range(0,Items.Length)],transform.position,transform.rotation);
			SupportTime = RespawnTime;
		}
	}
}
