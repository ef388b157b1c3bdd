/*
 * Kills the player on touch and sets off any explosive object that enters.
 */
using UnityEngine;

public class tnt_death_zone : MonoBehaviour {
	
	GameObject actor;
	
	// Use this for initialization
	void Start () {
		actor = GameObject.Find ("actor") ;
	}
	
	void OnTriggerEnter2D (Collider2D coll)
	{	
		if (coll.transform.CompareTag("Player")){
			actor.GetComponent<actor>().death();
		}	

		// Checked separately, so one collider tagged explosive gets explose called whether or not
		// the player check matched.
		if (coll.transform.CompareTag("explosive")){
			coll.GetComponent<tnt_main>().explose();
		}	
	}
	

	
}
