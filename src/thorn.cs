/*
 * Kills the player on touch by calling death on the object named actor.
 */
using UnityEngine;

public class thorn : MonoBehaviour {

	GameObject actor;

	// Use this for initialization
	void Start () {
		actor = GameObject.Find ("actor") ;
	}
	
	void OnTriggerEnter2D (Collider2D coll)
	{	
		if (coll.transform.CompareTag("Player")){
			// Calls death on the object found by name, not on the collider that entered.
			actor.GetComponent<actor>().death();
		}	
	}



}
