/*
 * Pause and game-over overlay. Pausing freezes time and fades the panel's image in, and continuing
 * fades it out and deactivates the panel. reload and exit_game load a scene after restoring normal
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class pause_menu : MonoBehaviour {

  //***************
  int scn_id;

  //* -------------------------------------------------
  void Start () {
    // Cached so that reload restarts whichever scene this panel is in.
    scn_id = SceneManager.GetActiveScene().buildIndex;
  }

  //* -------------------------------------------------
  void Update () {
  }

  //* -------------------------------------------------
  public void reload() {
    SceneManager.LoadScene(scn_id);
    Time.timeScale = 1f;
  }

  //* -------------------------------------------------
  public void pause_game() {
    // The fades pass true to ignore the time scale, so they still animate while timeScale is 0.
    Time.timeScale = 0f;
    GetComponent<CanvasRenderer>().SetAlpha(0.0f);
    GetComponent<Image>().CrossFadeAlpha(0.7f, 0.3f, true);
  }

  public void gameover_menu() {
    GetComponent<CanvasRenderer>().SetAlpha(0.0f);
    GetComponent<Image>().CrossFadeAlpha(0.85f, 1.5f, true);
  }

  //* -------------------------------------------------
  public void continue_game() {
    GetComponent<Image>().CrossFadeAlpha(0f, 0.1f, true);
    Time.timeScale = 1f;
    // Time is restored first because Invoke waits in scaled time and would never fire at timeScale
    // 0.
    Invoke("hide_pause_menu", 0.1f);
  }

  //* -------------------------------------------------
  public void hide_pause_menu() {
    gameObject.SetActive(false);
  }

  //* -------------------------------------------------
  public void exit_game() {
    SceneManager.LoadScene("main_menu");
    Time.timeScale = 1f;
  }
}
