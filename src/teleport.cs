/*
 * Moves any body entering this trigger to target_pos while slowing the whole game to half speed
 * and cutting the body's velocity, then restores both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class teleport : MonoBehaviour {

	public Vector2 target_pos;

	public SpriteRenderer sec_teleport;

	private AudioSource tele_sound;

	// Use this for initialization
	void Start () {
		tele_sound = this.GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.GetComponent<Rigidbody2D>() != null)
		{
			StartCoroutine (teleport_body(coll));
			StartCoroutine (slow_body(coll));
		}
	}

	IEnumerator teleport_body (Collider2D coll)
	{
		// WaitForSeconds follows scaled time, so the 0.29 s wait takes 0.58 s of real time.
		Time.timeScale = 0.5f;
		tele_sound.Play();
		yield return new WaitForSeconds(0.29f);
		sec_teleport.enabled = true;
		// The Vector2 becomes a Vector3 with z set to 0.
		coll.transform.position = target_pos;
		yield return new WaitForSeconds(.35f);
		Time.timeScale = 1;
	}
	
	IEnumerator slow_body (Collider2D coll)
	{
		// Runs beside teleport_body: velocity is halved at 0 and 0.15 s, giving a quarter at the
		// jump at 0.29 s, and set back to the saved value at 0.46 s.
		Vector2 speed_tmp = coll.attachedRigidbody.velocity;

		coll.attachedRigidbody.velocity = coll.attachedRigidbody.velocity/2;

		yield return new WaitForSeconds(0.15f);

		coll.attachedRigidbody.velocity = coll.attachedRigidbody.velocity/2;

		yield return new WaitForSeconds(.14f);

		yield return new WaitForSeconds(.17f);

		coll.attachedRigidbody.velocity = speed_tmp;
	}

}
