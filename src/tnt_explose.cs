/*
 * Blast phase of an explosive. For time_explose seconds it pushes away each rigidbody inside its
 * trigger, except those tagged Player_part. It then disables its collider and death_zone_, and
 * destroys its parent object 1.5 s later.
 */
using System.Collections.Generic;
using UnityEngine;

public class tnt_explose : MonoBehaviour {

  public float time_explose;
  public float power;
  public GameObject death_zone_;

  private List<GameObject> objects_inside;
  private float timer;

  //* -------------------------------------------------
  void Start () {
    objects_inside = new List<GameObject>();
    GetComponent<AudioSource>().Play();
  }

  //* -------------------------------------------------
  void FixedUpdate(){
    if ( timer < time_explose ) {

      timer += Time.deltaTime;
      foreach ( GameObject go in objects_inside ) {
        // The force points away from the centre and scales with the time left and the inverse
        // square of the distance. For example, time_explose 1, timer 0.5, distance 2 and power 1
        // give 0.5/4·100 = 12.5.
        Vector2 force = ( go.transform.position - transform.position ).normalized *
        (time_explose - timer) / Mathf.Pow((go.transform.position - transform.position).magnitude, 2) *
        power * 100;
        go.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Force);
      }

    } else {
      timer = time_explose;
      GetComponent<CircleCollider2D>().enabled = false;
      death_zone_.SetActive(false);
      Invoke("destroy_obj", 1.5f);
    }
  }

  //* -------------------------------------------------
  void OnTriggerEnter2D(Collider2D coll) {
    if (coll.GetComponent<Rigidbody2D>() != null && !coll.transform.CompareTag("Player_part")) {
      objects_inside.Add(coll.gameObject);
    }
  }

  //* -------------------------------------------------
  void OnTriggerExit2D(Collider2D coll) {
    if (objects_inside.Contains(coll.gameObject)) {
      objects_inside.Remove(coll.gameObject);
    }
  }

  //* -------------------------------------------------
  void destroy_obj() {
    // Destroys the parent, so this object must sit under the explosive's root.
    Destroy(transform.parent.gameObject);
  }
}
