/*
 * Holds every child Rigidbody2D weightless from Awake and restores their gravity scale to 1 when
 * any collider enters this trigger, so they fall.
 */
using UnityEngine;

public class falling_RB : MonoBehaviour {

	void Awake () {
		foreach (Transform child in transform)
		{
			if (child.GetComponent<Rigidbody2D>() != null)
			{
				child.GetComponent<Rigidbody2D>().gravityScale = 0f;
			}
		}	
	}
	
	/// <summary>
	/// Any collider releases the children, not only the player, and each later entry sets the scale
	/// to 1 again.
	/// </summary>
	void OnTriggerEnter2D (Collider2D coll) {
		foreach (Transform child in transform)
		{
			if (child.GetComponent<Rigidbody2D>() != null)
			{
				child.GetComponent<Rigidbody2D>().gravityScale = 1f;
			}
		}	
	}
}
