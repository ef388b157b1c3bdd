/*
 * Breaks a hinge joint when the player touches this trigger, and does so once.
 */
using UnityEngine;

public class rope : MonoBehaviour {

	public GameObject RB_;

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (RB_.GetComponent<HingeJoint2D>() != null && coll.CompareTag ("Player")) 
		{
		// A break force of zero lets the joint break under any load on the next physics step.
		RB_.GetComponent<HingeJoint2D>().breakForce = 0; 
		// Turning off this collider stops the trigger from firing again.
		GetComponent<CircleCollider2D>().enabled = false;
		}
	}
}
