// Plays the player's part on the scenes of example/: clicks, input and contacts, then frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the game into a known state, then acts on objects found by name and steps frames.
/// </summary>
public static class game {
  static string data_folder;

  public static void fresh() {
    Loop.reset();
    // Drops the last test's data folder, so the new one starts with no prefs or save files, and
    // the changed path makes PlayerPrefs reload on next use.
    if (data_folder != null) Directory.Delete(data_folder, true);
    Application.persistentDataPath = data_folder = Directory.CreateTempSubdirectory("game").FullName;
    Advertisement.result = ShowResult.Finished;
    scenes.touch_screen = false;
    scenes.setup();
  }

  /// <summary>
  /// LoadScene only queues the load for the next frame, and run(8) then plays 400 frames of 0.02 s.
  /// </summary>
  public static void boot() { SceneManager.LoadScene(0); run(8); }
  public static void menu() { fresh(); boot(); }

  /// <summary>From the menu through level select into level 1; before runs on the menu.</summary>
  public static void level(Action before = null) {
    menu();
    before?.Invoke();
    click("start");
    // Five frames let any scene load the click queued run before the next button is looked up.
    run(0.1f);
    click("level_1");
    run(0.1f);
  }

  /// <summary>Level 1 with the run started from the buff panel.</summary>
  public static void play(Action before = null) {
    level(before);
    click("go");
    run(0.1f);
  }

  public static void run(float seconds) => Application.run_frames(seconds);
  public static string scene => SceneManager.GetActiveScene().name;
  public static GameObject find(string name) => GameObject.Find(name);
  public static T get<T>(string name) => find(name).GetComponent<T>();
  public static void click(string name) => get<Button>(name).onClick.Invoke();
  public static actor hero => get<actor>("actor");
  public static Rigidbody2D body => get<Rigidbody2D>("actor");
  public static void move(string name, float x, float y) => find(name).transform.position = new Vector3(x, y, 0);

  /// <summary>A trigger contact, delivered only while both colliders are enabled.</summary>
  public static void touch(string name, string other = "actor", string message = "OnTriggerEnter2D") {
    if (get<Collider2D>(name).enabled && get<Collider2D>(other).enabled) find(name).SendMessage(message, get<Collider2D>(other));
  }

  /// <summary>
  /// The contact normal is always straight up, (0, 1).
  /// </summary>
  public static void hit(string name, string other, float vx, float vy) =>
    find(name).SendMessage("OnCollisionEnter2D", new Collision2D(find(other), new Vector2(vx, vy), new Vector2(0, 1)));

  /// <summary>
  /// Holds mouse button 1 and moves the pointer to each x at screen y 500 for one frame. Through
  /// the 1280 x 720 camera, x 640 maps to the camera's own x and y 500 to about 1.94 units above
  /// it. The frame after the release lets GetMouseButtonUp report it once.
  /// </summary>
  public static void draw(params float[] xs) {
    Input.set_mouse_button(1, true);
    foreach (float x in xs) { Input.mousePosition = new Vector3(x, 500, 0); run(0.02f); }
    Input.set_mouse_button(1, false);
    run(0.02f);
  }

  public static string file(string name) => File.ReadAllText(Path.Combine(Application.persistentDataPath, name));

  /// <summary>
  /// Each record is one comma-separated string, split into the fields of one entry.
  /// </summary>
  public static void save_levels(params string[] records) =>
    new save_load().save(records.Select(r => r.Split(',').ToList()).ToArray());

  public static void save_buffs(int money, int buff_1 = 0, int buff_2 = 0, int buff_3 = 0) =>
    new buff_save_load().save(new Dictionary<string, int> { ["money"] = money, ["buff_1"] = buff_1,
      ["buff_2"] = buff_2, ["buff_3"] = buff_3, ["buff_4"] = 0, ["buff_5"] = 0 });

  /// <summary>
  /// Console.Out is restored even when the action throws, and anything written meanwhile, such as
  /// Debug.Log lines and OpenURL notices, is returned.
  /// </summary>
  public static string output(Action action) {
    var writer = new StringWriter();
    TextWriter old = Console.Out;
    Console.SetOut(writer);
    try { action(); } finally { Console.SetOut(old); }
    return writer.ToString();
  }
}
