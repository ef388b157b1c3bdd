/*
 * Runs the main menu. Start restores the volume sliders and colour choices from PlayerPrefs, makes
 * sure both XML save files exist, and halves the time scale until start() opens level selection.
 * The sliders and mute buttons feed loud(), which converts slider values to decibels for the
 * mixer's music_volume and sfx_volume, and save_set() stores those decibel values.
 * change_color_main and change_color_bg tint materials from color_presets while keeping the two
 * choices different, and delete_data resets progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Xml;
using System.IO;
using UnityEngine.SceneManagement;

public class main_menu : MonoBehaviour {

  public AudioMixer masterMixer;
  public GameObject settings;
  public GameObject music_butt;
  public GameObject sfx_butt;
  public Sprite sound_on;
  public Sprite sound_off;
  public Image fader;
  public Text time_result_text_1;
  public Text time_result_text_2;
  public Text time_result_text_3;
  public Material test_mat_1;
  public Material test_mat_2;
  public Material test_mat_3;
  public Material test_mat_4;
  public Material test_mat_bg;
  public Color32[] color_presets;

  //* -------------------------------------------------

  RectTransform bg_music;
  RectTransform bg_sfx;

  public Slider slider_music;
  public Slider slider_sfx;

  float volume_music;
  float volume_sfx;

  float temp_a;

  bool music_on = true;
  bool sfx_on = true;

  List<string>[] savedGame;
  /// <summary>
  /// Holds the last decibel values sent to the mixer; save_set writes them to PlayerPrefs.
  /// </summary>
  float music_vol_tmp;
  float sfx_vol_tmp;
  /// <summary>
  /// Current main (color_1) and background (color_2) preset indices, which the change methods keep
  /// unequal.
  /// </summary>
  int color_1;
  int color_2;

  //* -------------------------------------------------
  void Start () {
    // When no value is saved, -20 dB is stored but the slider keeps the value set in the scene.
    if (!PlayerPrefs.HasKey("music")) {
      PlayerPrefs.SetFloat("music", -20f);
    } else {
      // This is the inverse of loud(): stored decibels become a slider value. For example, -20 dB
      // gives (e^(−20/24 + 3.69) − 40)·2 ≈ −45.2.
      slider_music.value = ( Mathf.Exp(PlayerPrefs.GetFloat("music")/24f + 3.69f) - 40f ) * 2f;
    }

    if (!PlayerPrefs.HasKey("sfx")) {
      PlayerPrefs.SetFloat("sfx", -20f);
    } else {
      slider_sfx.value = ( Mathf.Exp(PlayerPrefs.GetFloat("sfx")/24f + 3.69f) - 40f ) * 2f;
    }

    // color_2 is set before change_color_main so that its clash check compares against the saved
    // background.
    color_2 = PlayerPrefs.GetInt("color_bg");
    change_color_main(PlayerPrefs.GetInt("color_main"));
    change_color_bg(PlayerPrefs.GetInt("color_bg"));

    add_save();
    // The menu runs at half speed; start() sets the time scale back to 1 when leaving for level
    // selection.
    Time.timeScale = 0.5f;

  }

  //* -------------------------------------------------
  void Update () {
    if (fader.color.a > 0.1) {
      // Eases the black fader's alpha toward 0 with SmoothDamp, using temp_a as its velocity. Once
      // alpha falls below 0.1, the image is switched off.
      fader.color = new Color(0f, 0f, 0f, Mathf.SmoothDamp(fader.color.a, 0f, ref temp_a, 0.3f));
    } else fader.enabled = false;
  }

  //* -------------------------------------------------
  public void add_save() {
    // Если файл сохранений ещё не создан:
      if (!File.Exists(Application.persistentDataPath + "/SaveData.sav")) {
        #region Saves
        // New progress data holds only level_0, marked complete with zero stars, time and score.
        // It also has an Info node with the engine version and application names.
        XmlDocument saveDoc = new XmlDocument();
        XmlNode rootnode = saveDoc.CreateElement("root");
        saveDoc.AppendChild(rootnode);

        XmlElement zero_el = saveDoc.CreateElement("level_0");
        zero_el.SetAttribute("complete", "true");
        zero_el.SetAttribute("star_count", "0");
        zero_el.SetAttribute("time", "0");
        zero_el.SetAttribute("score", "0");
        rootnode.AppendChild(zero_el);

        XmlNode InfoNode = saveDoc.CreateElement("Info");
        XmlAttribute UnityVersion = saveDoc.CreateAttribute("Unity");
        UnityVersion.Value = Application.unityVersion;
        InfoNode.Attributes.Append(UnityVersion);
        InfoNode.InnerText = "Company Name: " + Application.companyName
              + " :: Product Name: " + Application.productName;
        rootnode.AppendChild(InfoNode);

        saveDoc.Save(Application.persistentDataPath + "/SaveData.sav");
        #endregion

      // Если файл сохранений уже есть - подгружаем данные
      } else savedGame = GetComponent<save_load>().load(savedGame);
      // Shop data starts with a money counter and five buff counters, all 0. It is created only
      // when its file is missing.
      if (!File.Exists(Application.persistentDataPath + "/BuffSave.sav")) {
        #region Shop save
        XmlDocument saveDoc = new XmlDocument();
        XmlNode rootnode = saveDoc.CreateElement("root");
        saveDoc.AppendChild(rootnode);

        XmlElement zero_el = saveDoc.CreateElement("money");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        zero_el = saveDoc.CreateElement("buff_1");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        zero_el = saveDoc.CreateElement("buff_2");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        zero_el = saveDoc.CreateElement("buff_3");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        zero_el = saveDoc.CreateElement("buff_4");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        zero_el = saveDoc.CreateElement("buff_5");
        zero_el.SetAttribute("count", "0");
        rootnode.AppendChild(zero_el);

        XmlNode InfoNode = saveDoc.CreateElement("Info");
        XmlAttribute UnityVersion = saveDoc.CreateAttribute("Unity");
        UnityVersion.Value = Application.unityVersion;
        InfoNode.Attributes.Append(UnityVersion);
        InfoNode.InnerText = "Company Name: " + Application.companyName
              + " :: Product Name: " + Application.productName;
        rootnode.AppendChild(InfoNode);

        saveDoc.Save(Application.persistentDataPath + "/BuffSave.sav");
        #endregion
      }
  }

  //* -------------------------------------------------
  public void start() {
    // A single-mode LoadScene replaces the menu on the next frame, so resetting timeScale after it
    // still applies to the new scene.
    SceneManager.LoadScene("level_select");
    Time.timeScale = 1f;
  }

  //* -------------------------------------------------
  public void exit() {
    Application.Quit();
  }

  //* -------------------------------------------------
  public void delete_data() {
    // Only the progress file is removed. add_save then writes it afresh, while BuffSave.sav and
    // the other PlayerPrefs stay as they are.
    File.Delete(Application.persistentDataPath + "/SaveData.sav");
    add_save();
    PlayerPrefs.SetInt("death_count", 0);
  }

  //* -------------------------------------------------
  public void on_music_butt_down() {
    // Muting sets the slider to -80, a value loud() treats as off. Unmuting restores -15, which is
    // about -5 dB.
    if (music_on) {
      slider_music.value = -80f;
      music_on = false;
      slider_music.interactable = false;
    } else {
      slider_music.value = -15f;
      music_on = true;
      slider_music.interactable = true;
    }
  }

  //* -------------------------------------------------
  public void on_sfx_butt_down() {
    if(sfx_on) {
      slider_sfx.value = -80f;
      sfx_on = false;
      slider_sfx.interactable = false;
    } else {
      slider_sfx.value = -15f;
      sfx_on = true;
      slider_sfx.interactable = true;
    }
  }

  //* -------------------------------------------------
  public void loud() {

    // Maps the slider value v to decibels as 24·(ln(0.5·v + 40) − 3.69). For example, v = 0 gives
    // about −0.03 dB and v = −15 about −5 dB. At v = −80 the logarithm is taken of 0, and the
    // check below replaces the result with −80 dB.
    music_vol_tmp = 24f * (Mathf.Log(0.5f * slider_music.value + 40f) - 3.69f);
    sfx_vol_tmp = 24f * (Mathf.Log(0.5f * slider_sfx.value + 40f) - 3.69f);

    masterMixer.SetFloat("music_volume", music_vol_tmp);

    masterMixer.SetFloat("sfx_volume", sfx_vol_tmp);

    // Any slider value below -78 counts as muted: the button shows sound_off and the channel is
    // forced to -80 dB.
    if (slider_music.value < -78f) {
      music_butt.GetComponent<Image>().sprite = sound_off;
      music_vol_tmp = -80f;
      masterMixer.SetFloat("music_volume", music_vol_tmp);
    } else music_butt.GetComponent<Image>().sprite = sound_on;

    if (slider_sfx.value < -78f) {
      sfx_butt.GetComponent<Image>().sprite = sound_off;
      sfx_vol_tmp = -80f;
      masterMixer.SetFloat("sfx_volume", sfx_vol_tmp);
    } else sfx_butt.GetComponent<Image>().sprite = sound_on;

  }

  //* -------------------------------------------------
  public void save_set() {
    // Stores the decibel values from the last loud() call; Start converts them back to slider
    // positions.
    PlayerPrefs.SetFloat("music", music_vol_tmp);
    PlayerPrefs.SetFloat("sfx", sfx_vol_tmp);
    PlayerPrefs.Save();
  }

  //* -------------------------------------------------
  public void change_color_main(int i) {

    // Wraps one step past the end, so 5 becomes 0 and values from 0 to 9 land in 0–4.
    if (i > 4) i -= 5;
    color_1 = i;

    // On a clash, the background moves to the next preset, which then differs, so the mutual calls
    // stop after one round. For example, main 4 with background 4 sends 5 to change_color_bg,
    // which wraps it to 0.
    if (color_1 == color_2){
      change_color_bg(color_1 + 1);
    }

    // All four materials take the same preset, so everything rendered with them changes colour at
    // once.
    if (i == 0) {
      test_mat_1.color = color_presets[0];
      test_mat_2.color = color_presets[0];
      test_mat_3.color = color_presets[0];
      test_mat_4.color = color_presets[0];
    } else if (i == 1) {
      test_mat_1.color = color_presets[1];
      test_mat_2.color = color_presets[1];
      test_mat_3.color = color_presets[1];
      test_mat_4.color = color_presets[1];
    } else if (i == 2) {
      test_mat_1.color = color_presets[2];
      test_mat_2.color = color_presets[2];
      test_mat_3.color = color_presets[2];
      test_mat_4.color = color_presets[2];
    } else if (i == 3) {
      test_mat_1.color = color_presets[3];
      test_mat_2.color = color_presets[3];
      test_mat_3.color = color_presets[3];
      test_mat_4.color = color_presets[3];
    } else if (i == 4) {
      test_mat_1.color = color_presets[4];
      test_mat_2.color = color_presets[4];
      test_mat_3.color = color_presets[4];
      test_mat_4.color = color_presets[4];
    }
    PlayerPrefs.SetInt("color_main", i);
  }

  //* -------------------------------------------------
  public void change_color_bg(int i) {
    if (i > 4) i -= 5;
    color_2 = i;
    // Same clash rule as change_color_main, but here the main colour moves one preset up.
    if (color_1 == color_2) {
      change_color_main(color_2 + 1);
    }
    if (i == 0) {
      test_mat_bg.color = color_presets[0];
    } else if (i == 1) {
      test_mat_bg.color = color_presets[1];
    } else if (i == 2) {
      test_mat_bg.color = color_presets[2];
    } else if (i == 3) {
      test_mat_bg.color = color_presets[3];
    } else if (i == 4) {
      test_mat_bg.color = color_presets[4];
    }
    PlayerPrefs.SetInt("color_bg", i);
  }
}
