/*
 * Plays the startup logo as three fades of a white fader, then loads main_menu on top of this
 * scene and unloads the scene at build index 0. Start also saves default main and background
 * colour choices of 0 and 1 when none are stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class logo_main : MonoBehaviour {

  public Image fader;
  public GameObject logo_image;
  public GameObject bg_music_go;

  private float color_a = 1f;

  //* -------------------------------------------------
  void Start () {
    StartCoroutine(anim_logo());

    if (!PlayerPrefs.HasKey("color_main")) {
      PlayerPrefs.SetInt("color_main", 0);
    }
    if (!PlayerPrefs.HasKey("color_bg")) {
      PlayerPrefs.SetInt("color_bg", 1);
    }

  }

  IEnumerator anim_logo() {

    yield return new WaitForSeconds(0.5f);
    // Alpha drops by 0.05 every 0.05 s, counting down from color_a's starting value of 1. A full
    // fade therefore takes about 20 steps, roughly one second.
    while (fader.color.a > 0) {
      yield return new WaitForSeconds(0.05f);
      color_a -= 0.05f;
      fader.color = new Color(1f, 1f, 1f, color_a);
    }

    yield return new WaitForSeconds(1f);
    while (fader.color.a < 1f) {
      yield return new WaitForSeconds(0.05f);
      color_a += 0.05f;
      fader.color = new Color(1f, 1f, 1f, color_a);
    }
    // Loading additively keeps this scene's fader drawn over the menu while it fades out at twice
    // the earlier speed.
    SceneManager.LoadScene("main_menu", LoadSceneMode.Additive);
    logo_image.SetActive(false);
    bg_music_go.SetActive(true);
    yield return new WaitForSeconds(0.1f);
    while (fader.color.a > 0) {
      yield return new WaitForSeconds(0.025f);
      color_a -= 0.05f;
      fader.color = new Color(1f, 1f, 1f, color_a);
    }
    SceneManager.UnloadSceneAsync(0);
  }
}
