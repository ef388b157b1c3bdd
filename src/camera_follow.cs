/*
 * Keeps the camera offset 5 right and 1.5 up from the actor, easing toward that point in each
 * physics step.
 */
using UnityEngine;

public class camera_follow : MonoBehaviour {

    public GameObject actor;
    private float x;
    private float y;
    
    // Use this for initialization
    void Start () {

        // x and y are still 0 here, so the camera starts at (5, 1.5).
        this.transform.position = new Vector3(x + 5, y + 1.5f, -1.51f);
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        x = actor.transform.position.x;
        y = actor.transform.position.y;

        y = Mathf.Clamp(y, actor.transform.position.y, actor.transform.position.y);

        // Lerp's factor is the distance divided by 50, so a camera 10 units away moves 20% of the
        // gap this step. Lerp clamps factors above 1.
        this.transform.position = Vector3.Lerp(this.transform.position,
                                                      new Vector3(x + 5, y + 1.5f, -1.51f),
                                                      Vector3.Distance(actor.transform.position, this.transform.position) / 50);

    }
}
