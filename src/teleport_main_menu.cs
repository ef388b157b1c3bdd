/*
 * Moves the player horizontally to target_pos.x and keeps their current height.
 */
using UnityEngine;

public class teleport_main_menu : MonoBehaviour {

	public Vector2 target_pos;

	void OnTriggerEnter2D (Collider2D coll) {
		if (coll.transform.CompareTag("Player"))
		{
			coll.transform.position = new Vector2(target_pos.x, coll.transform.position.y);
		}
	}



}
