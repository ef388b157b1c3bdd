/*
 * Counts a pickup on the end_of_lvl object's end_lvl component when the player touches it, hides
 * and disables it, shows particles, plays a sound and destroys it half a second later.
 */
using UnityEngine;

public class star : MonoBehaviour {

	private GameObject end_level;
	public static int star_count;

	public GameObject particle_;

	// Use this for initialization
	void Start () {
		end_level = GameObject.Find("end_of_lvl");
	}
	
	void OnTriggerEnter2D (Collider2D coll){
		if (coll.transform.CompareTag("Player")){
			end_level.GetComponent<end_lvl>().star_count++;
			this.GetComponent<SpriteRenderer>().enabled = false;
			// Disabling the collider keeps a second touch from counting the star twice.
			this.GetComponent<BoxCollider2D>().enabled = false;
			particle_.SetActive(true);
			this.GetComponent<AudioSource>().Play();
			// The delay lets the sound and particles play before the object is removed.
			Invoke ("Destroy_go", 0.5f);
		}
	}

	void Destroy_go () {
		Destroy (this.gameObject);
	}



}
