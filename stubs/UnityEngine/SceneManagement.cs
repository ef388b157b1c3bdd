// Stand-in for the Unity engine's scene manager, not the engine: the host registers each scene in
// build order as a name and a method that builds its objects in code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode { Single, Additive }

  public struct Scene
  {
    public string name { get; internal set; }
    public int buildIndex { get; internal set; }
  }

  public static class SceneManager
  {
    static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    internal static readonly List<int> loaded = new List<int>();

    /// <summary>Host side: tells each scene that has been built, and how.</summary>
    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    /// <summary>Host side: adds the next scene in build order.</summary>
    public static void add_scene(string name, Action build) => scenes.Add((name, build));

    public static int sceneCountInBuildSettings => scenes.Count;

    static Scene scene(int index) => new Scene { name = scenes[index].name, buildIndex = index };

    /// <summary>The first scene loaded that is still there.</summary>
    public static Scene GetActiveScene() => loaded.Count > 0 ? scene(loaded[0]) : new Scene { buildIndex = -2 };

    /// <summary>Takes effect at the start of the next frame.</summary>
    public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
      Loop.scene_queue.Add(() => load(sceneBuildIndex, mode));

    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
      LoadScene(scenes.FindIndex(s => s.name == sceneName), mode);

    public static void UnloadSceneAsync(int sceneBuildIndex)
    {
      foreach (GameObject go in Loop.objects.Where(o => o.root().scene == sceneBuildIndex).ToList()) Loop.destroy(go);
      loaded.Remove(sceneBuildIndex);
    }

    static void load(int index, LoadSceneMode mode)
    {
      if (mode == LoadSceneMode.Single)
      {
        foreach (GameObject go in Loop.objects.Where(o => o.root().scene != -1).ToList()) Loop.destroy(go);
        loaded.Clear();
      }
      loaded.Add(index);
      Loop.loading++;
      Loop.loading_scene = index;
      try { scenes[index].build(); }
      finally { Loop.loading--; Loop.loading_scene = -2; }
      Loop.wake_all();
      sceneLoaded?.Invoke(scene(index), mode);
    }
  }
}
