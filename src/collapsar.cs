/*
 * Pulls the latest rigidbody to enter its trigger toward itself every frame with a force of 20000
 * / distance squared, e.g. 200 at distance 10.
 */
using UnityEngine;

public class collapsar : MonoBehaviour
{
    Rigidbody2D target;

    float dist;
    Vector2 normal;

    void Start()
    {

    }

    void Update()
    {
        if (target != null)
        {
            dist = (transform.position - target.transform.position).magnitude;
            normal = (transform.position - target.transform.position).normalized;
            target.GetComponent<Rigidbody2D>().AddForce(normal * 20000 / (dist * dist));
        }
    }


    private void OnTriggerEnter2D(Collider2D coll)
    {
        // A collider without a Rigidbody2D sets target to null and ends the pull.
        target = coll.GetComponent<Rigidbody2D>();
    }
}
