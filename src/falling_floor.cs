/*
 * Floor that starts without physics and, on its first contact with the player, gets a rigidbody of
 * mass 20 so it falls under gravity.
 */
using UnityEngine;

public class falling_floor : MonoBehaviour {
	void OnCollisionEnter2D (Collision2D coll){
		if (coll.gameObject.tag == "Player" && gameObject.GetComponent <Rigidbody2D>() == null) {
			gameObject.AddComponent <Rigidbody2D>().mass = 20;
			gameObject.GetComponent <BoxCollider2D> ().isTrigger = false;
		}
	}
}
