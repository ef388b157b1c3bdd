/*
 * Projectile that destroys itself after 10 seconds, or on a hard hit, where it spawns the
 * bullet_particle prefab; softer hits only play its sound, louder the harder the impact.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

	public float timer;
	private GameObject particle_system;
	private Rigidbody2D bullet_rb;
	private float axel;

	private Transform actor;
	private AudioSource kick_sound;
    
	// Use this for initialization
	void Start () {
		kick_sound = GetComponent<AudioSource> ();

	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > 10)
			Destroy(gameObject);

	}
	void OnCollisionEnter2D(Collision2D coll){
		// Impact speed along the contact normal; above 50 the bullet bursts, and a hit at 25 plays
		// the sound at half volume.
		axel = Vector3.Dot(coll.relativeVelocity, coll.contacts[0].normal);
		if (axel > 50) {
			Instantiate (Resources.Load("bullet_particle"), transform.position, Quaternion.identity);
			Destroy (gameObject);
		} else {
			if (coll.transform.CompareTag ("Player") && coll.relativeVelocity.magnitude > 50) {
				Instantiate (Resources.Load("bullet_particle"), transform.position, Quaternion.identity);
				Destroy (gameObject);
			} else {
			kick_sound.volume = axel/50;
			kick_sound.Play ();
				}
			}
	}

}
