/*
 * Launches the player along this object's up direction for a short time after they touch the
 * spring, then plays the spring animation and turns the trigger into a solid collider.
 */
using UnityEngine;

public class spring : MonoBehaviour {

	public float power ;

	public Animation anim_spring;
	
	private float timer;

	private bool inside;

	public float time_ = 0.2f;

	private Rigidbody2D actor;

	void FixedUpdate () {
		if (timer <= time_ && inside == true)
		{
			// Pushes once per physics step while timer is at most time_; with time_ 0.2 and a 0.02
			// s step that is about ten or eleven pushes.
			this.actor.AddForce (transform.up *  power * Time.deltaTime * 100);
			timer += Time.deltaTime;
		}else
		if (timer >= time_ && inside == true)
		{
			anim_spring.Play ();
			inside = false;
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.transform.CompareTag("Player"))
		{	
			this.GetComponent<AudioSource>().Play();
			actor = coll.attachedRigidbody;
			// Clears vertical speed so the push starts from rest in that direction.
			coll.GetComponent<Rigidbody2D>().velocity = new Vector2 (coll.GetComponent<Rigidbody2D>().velocity.x, 0);
			inside = true;
			// After 0.2 s the trigger becomes solid, so the player can stand on it.
			Invoke ("coll_on", .2f);
		}
	}

	void coll_on () {
		this.GetComponent<BoxCollider2D>().isTrigger = false;
		this.GetComponent<BoxCollider2D>().size = new Vector2(0.8f,0.9f);
		this.GetComponent<BoxCollider2D>().offset = new Vector2(0,.5f);
	}






}
