/*
 * Passes an anim_run call on to the actor component of its parent object, which must have one.
 */
using UnityEngine;

public class actor_anim : MonoBehaviour
{

    void anim_run()
    {
        transform.parent.GetComponent<actor>().anim_run();
    }
}
