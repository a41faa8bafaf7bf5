/*
 * Every coolDown seconds, starting on the first frame, checks whether the Player is within 2.5
 * units and in front of this object. If so, it deals 50 damage and destroys itself.
 */
using UnityEngine;

public class kamikaze : MonoBehaviour {
	
	public GameObject target;
	public float attackTime; 
	public float coolDown;
	
	void Start () {
		attackTime = 0f;
		coolDown = 2f;
	}
	
	void Update () {
		if(attackTime > 0)
		{
			attackTime -= Time.deltaTime;
		}
		if(attackTime < 0){
			attackTime = 0;
		}
		if(attackTime == 0)
		{
			Attack();
			attackTime = coolDown;
		}
	}
	
	void Attack(){
		//we find a player target to kill
		
		if(GameObject.Find("Player")){
			target = GameObject.Find("Player");
		}
		
		float distance = Vector3.Distance(target.transform.position, transform.position);
		Vector3 dir = (target.transform.position - transform.position).normalized;
		// A positive dot product means the player lies less than 90 degrees from this object's
		// forward direction.
		float direction = Vector3.Dot(dir, transform.forward);
		if(distance< 2.5f && direction > 0)
		{
			
			target.GetComponent<PlayerHealth>().AddjustCurrentHealth(50,0);
			Destroy(gameObject);
			
		}
	}
}
