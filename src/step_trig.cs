/*
 * Plays this object's audio clip whenever any collider enters its trigger.
 */
using UnityEngine;

public class step_trig : MonoBehaviour {

	AudioSource step_sound;

	// Use this for initialization
	void Start () {

		step_sound = GetComponent<AudioSource>();
	  
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		step_sound.Play ();
		Debug.Log ("Ёпт!");
	}
  
}
