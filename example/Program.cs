// The start: registers the scenes, loads scene 0 (the logo) and runs frames until the main menu has
// been up for a moment, printing each scene as it loads; then quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

scenes.setup();
SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"scene {scene.buildIndex} '{scene.name}' loaded ({mode})");
Console.WriteLine("data folder: " + Application.persistentDataPath);
SceneManager.LoadScene(0);
for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "main_menu"; i++) Application.run_frames(0.1f);
Application.run_frames(1);
Console.WriteLine("active scene: " + SceneManager.GetActiveScene().name);
Application.Quit();
