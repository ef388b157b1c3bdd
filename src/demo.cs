/*
 * Slows time to 0.7 and shows a hint when the Player enters this trigger. Any other collider
 * removes both the hint and the trigger.
 */
using UnityEngine;

public class demo : MonoBehaviour {
    private GameObject actor_;
    public GameObject demo_go;

    // Use this for initialization
    void Start () {
	
	}
	
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.transform.CompareTag("Player"))
        {
            actor_ = coll.gameObject;
            Time.timeScale = 0.7f;
            demo_go.SetActive(true);
        }
        else
        {
            Destroy(demo_go);
            Destroy(this.gameObject);
        }
        
    }

    void OnGUI()
    {
        if (actor_ != null)
        {
            // When the actor passes x 25 with the hint shown, normal speed returns and both
            // objects are destroyed.
            if (actor_.transform.position.x > 25f && demo_go.activeInHierarchy)
            {
                Time.timeScale = 1f;
                Destroy(demo_go);
                Destroy(this.gameObject);
            }
        }
    }
}
