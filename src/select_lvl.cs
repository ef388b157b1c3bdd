using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Starts a level from the menu and fades the screen to black while it loads.
/// </summary>
public class select_lvl : MonoBehaviour {

	GameObject actor;
	public int level_count;
	public Image fader;
	float temp_a;
	bool load_start = false;

	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update() {

        if (load_start == true)
        {
            // SmoothDamp moves the alpha toward 1 over about 0.3 seconds. temp_a holds its
            // velocity between frames.
            fader.color = new Color(0, 0, 0, Mathf.SmoothDamp(fader.color.a, 1, ref temp_a, 0.3f));
        }
	}

	public void load_lvl (int n) {

		load_start = true;
		fader.enabled = true;

		SceneManager.LoadScene (n);
		// Sets the time scale back to 1 so the new scene is not left paused.
		Time.timeScale = 1;
	}

	public void back () 
	{
		// Build index 0 is the scene this returns to.
		SceneManager.LoadScene (0);
	}
}
