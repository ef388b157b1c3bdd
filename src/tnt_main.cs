/*
 * Arms an explosive: a hit faster than crit_velocity, or a call to explose(), runs start_explose
 * 0.1 s later. start_explose activates the blast object and death zone, and hides this sprite and
 * its box collider.
 */
using UnityEngine;

public class tnt_main : MonoBehaviour {

  public float crit_velocity;
  public GameObject explose_coll;
  public GameObject death_zone;

  //* -------------------------------------------------
  void OnCollisionEnter2D(Collision2D coll) {
    if (coll.contacts[0].relativeVelocity.magnitude > crit_velocity ) {
      Invoke("start_explose", 0.1f);
    }
  }

  //* -------------------------------------------------
  void start_explose() {
    explose_coll.SetActive(true);
    death_zone.GetComponent<CircleCollider2D>().enabled = true;
    GetComponent<SpriteRenderer>().enabled = false;
    GetComponent<BoxCollider2D>().enabled = false;
  }

  public void explose() {
    Invoke("start_explose", 0.1f);
  }
}
