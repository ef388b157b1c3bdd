/*
 * Turns a turret barrel toward the player while the player is inside this trigger, and fires a
 * bullet loaded from Resources once the reload time has passed and a ray along the barrel hits the
 * chosen layers.
 */
using UnityEngine;

public class gun : MonoBehaviour {
	
	private GameObject bullet;

	public float recharging_time = 2f;

	public float rotate_speed = 0.2f;

	public float power = 30000;

	private Rigidbody2D actor;

	private bool inside;

	public LayerMask what_is;

	/// <summary>
	/// Grows every frame, even while the player is away, so the first shot after entering can come
	/// at once.
	/// </summary>
	private float timer;

	private Transform body_;

	private Vector3 velocity_;

	private AudioSource shoot_sound;

	// Use this for initialization
	void Start () {
		// Needs a child named body, which is the part that rotates and the point bullets spawn
		// from.
		body_ = transform.Find("body").transform;
		shoot_sound = this.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (inside == true)
		{
			// Eases the barrel's up vector toward the direction from the barrel to the player,
			// with rotate_speed as the smoothing time.
			body_.up = Vector3.SmoothDamp (body_.up, new Vector3(actor.transform.position.x - body_.transform.position.x, actor.transform.position.y - body_.transform.position.y, 0), ref velocity_, rotate_speed);

			RaycastHit2D[] hit = Physics2D.RaycastAll(body_.position, body_.up , 100f, what_is);

			Debug.DrawRay (body_.position, -body_.up * 100, Color.red, 2f);

			if (timer > recharging_time && hit.Length > 0)
			{
				timer = 0;
				bullet = Instantiate(Resources.Load ("bullet"), body_.position, Quaternion.identity) as GameObject;
				shoot_sound.Play();
				// The two negations cancel, so the push points along body_.up, the same way the
				// ray was cast.
				bullet.GetComponent<Rigidbody2D>().AddForce(-body_.up* -power);
			}
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.transform.CompareTag("Player"))
		{
			inside = true;
			// Stays set after the player leaves, but Update reads it only while inside is true.
			actor = coll.GetComponent<Rigidbody2D>();
		}	
	}
	
	void OnTriggerExit2D (Collider2D coll) {
		if (coll.transform.CompareTag("Player"))
		{
			inside = false;
		}	
	}

}
