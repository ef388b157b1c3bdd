/*
 * Changes the gravity scale of bodies inside this trigger to gravity_scale and puts back each
 * collider's earlier scale when it leaves.
 */
using UnityEngine;
using System.Collections.Generic;

public class no_gravity : MonoBehaviour {

	public float gravity_scale;

	/// <summary>
	/// Maps each collider to the gravity scale it had on its first entry, so entering again does
	/// not store the already changed value.
	/// </summary>
	Dictionary<Collider2D,float> grav_scale;

	// Use this for initialization
	void Start () {
		grav_scale = new Dictionary<Collider2D,float>();
	}
	
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.GetComponent<Rigidbody2D>() != null)
		{
			if (grav_scale.ContainsKey(coll) == false)
			{grav_scale[coll] = coll.attachedRigidbody.gravityScale;}
			
			coll.attachedRigidbody.gravityScale = gravity_scale;
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if (grav_scale.ContainsKey(coll) == true)
		{
			coll.attachedRigidbody.gravityScale = grav_scale[coll];
			grav_scale.Remove(coll);
		}
		else if (coll.GetComponent<Rigidbody2D>() != null){
			// A body with no stored value falls back to a gravity scale of 1.
			coll.attachedRigidbody.gravityScale = 1f;
		}
	}






}
