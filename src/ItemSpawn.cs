/*
 * Spawns a random prefab from Items at this position every RespawnTime seconds, starting on the
 * first frame because the timer starts at zero.
 */
using UnityEngine;

public class ItemSpawn : MonoBehaviour {
	
	public GameObject[] Items;
	public float RespawnTime;
	float SupportTime;
	
	// Update is called once per frame
	void Update () {
		if(SupportTime>0){
			SupportTime -= Time.deltaTime;
		}
		if(SupportTime<0){
			SupportTime = 0;
		}
		if(SupportTime == 0){
			// Random.Range with int arguments excludes the maximum, so every Items index can be
			// picked; Items must not be empty.
			Instantiate(Items[Random.Range(0,Items.Length)],transform.position,transform.rotation);
			SupportTime = RespawnTime;
		}	
	}
}
