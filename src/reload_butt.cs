/*
 * Restarts whichever scene was active when this button started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class reload_butt : MonoBehaviour {

	private int scn_id;

	// Use this for initialization
	void Start () {

	scn_id = SceneManager.GetActiveScene().buildIndex;

	}

	public void reload ()
	{
		SceneManager.LoadScene (scn_id);
		// Resets the time scale to 1 so the reloaded scene runs even if play was paused.
		Time.timeScale = 1;
	}
}
