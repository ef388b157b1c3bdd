/*
 * Keeps its own object inside a rectangle each frame by clamping x to min_x..max_x and y to
 * min_y..max_y, leaving z unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Camera_1 : MonoBehaviour
{
    Transform trans;
    float z;
    public float min_y;
    public float min_x = -5;
    public float max_x = 5;
    public float max_y = 5;
    float x;
    float y;
    void Start()
    {
        trans = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // For example, an x of 7.2 with max_x at 5 is pulled back to 5; min_y starts at 0 unless
        // set in the Inspector.
        x = Mathf.Clamp(trans.position.x, min_x, max_x);
        y = Mathf.Clamp(trans.position.y, min_y, max_y);
        z = trans.position.z;
        trans.position = new Vector3(x, y, z);
    }
}
