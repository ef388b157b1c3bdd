using UnityEngine;

public class thorn_falling : MonoBehaviour {

	GameObject actor;

	// Use this for initialization
	void Start () {
		actor = GameObject.Find ("actor");
	}
	
	// Update is called once per frame
	void Update () {

		if (Vector2.Distance (this.gameObject.transform.position, actor.transform.position) < 10) {

			this.gameObject.GetComponent<Rigidbody2D>().simulated = true;
		}
	
	}
}
