using UnityEngine;
using System.Collections.Generic;

public class no_gravity : MonoBehaviour {

	public float gravity_scale;

	Dictionary<string,float> grav_scale;

	// Use this for initialization
	void Start () {
		grav_scale = new Dictionary<string,float>();
	}
	
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.GetComponent<Rigidbody2D>() != null)
		{
			if (grav_scale.ContainsKey(coll.name) == false)
			{grav_scale[coll.name] = coll.attachedRigidbody.gravityScale;}
			
			coll.attachedRigidbody.gravityScale = gravity_scale;
		}
	}

	void OnTriggerExit2D (Collider2D coll) {
		if (grav_scale.ContainsKey(coll.name) == true)
		{
			coll.attachedRigidbody.gravityScale = grav_scale[coll.name];
			grav_scale.Remove(coll.name);
		}
		else{
			coll.attachedRigidbody.gravityScale = 1f;
		}
	}






}
