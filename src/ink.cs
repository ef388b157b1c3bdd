/*
 * Pickup that, when the player touches it, passes ink_vol to the actor's drag_int and hides its
 * sprite and collider so it fires only once. It then plays its particles and sound and destroys
 * itself half a second later.
 */
using UnityEngine;

public class ink : MonoBehaviour {

	private GameObject actor;
	public GameObject particle_;

	public int ink_vol = 30;

	// Use this for initialization
	void Start () {
		actor = GameObject.Find("actor"); 
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.transform.CompareTag ("Player")) {
			actor.GetComponent<actor> ().drag_int (ink_vol);
			GetComponent<SpriteRenderer> ().enabled = false;
			GetComponent<BoxCollider2D> ().enabled = false;
			particle_.SetActive (true);
			GetComponent<AudioSource> ().Play ();
			Invoke ("Destroy_go", 0.5f);
		}
	}
	void Destroy_go(){
		Destroy (gameObject);
	}
}
