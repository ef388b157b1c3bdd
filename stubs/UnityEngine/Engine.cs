// Stand-in for the Unity engine, not the engine: time, input, the application and its prefs,
// resources, and the plain components (animation, particles, renderers, camera, sound) that keep
// the state the scripts set. Application.OpenURL stands in for the browser: it prints the address.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
  public static class Time
  {
    public static float timeScale { get; set; } = 1;
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float time { get; internal set; }
  }

  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

  public struct Touch
  {
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
  }

  public static class Input
  {
    static readonly HashSet<int> held = new HashSet<int>();
    static readonly HashSet<int> released = new HashSet<int>();

    /// <summary>Set by the host.</summary>
    public static Vector3 mousePosition { get; set; }
    /// <summary>Set by the host.</summary>
    public static Touch[] touches { get; set; } = new Touch[0];

    public static bool GetMouseButton(int button) => held.Contains(button);
    public static bool GetMouseButtonUp(int button) => released.Contains(button);

    /// <summary>Host side: press or release a mouse button; a release shows for one frame.</summary>
    public static void set_mouse_button(int button, bool down)
    {
      if (down) held.Add(button);
      else if (held.Remove(button)) released.Add(button);
    }

    internal static void end_frame() => released.Clear();

    internal static void reset()
    {
      held.Clear();
      released.Clear();
      touches = new Touch[0];
    }
  }

  public static class Debug
  {
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing in this stub, while Unity draws the ray in the Scene view for the given
    /// duration.
    /// </summary>
    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
  }

  public enum SystemLanguage { English, Russian }

  public static class Application
  {
    static string data_path;

    /// <summary>A folder under the user's home, made on first use; the host may point it elsewhere.</summary>
    public static string persistentDataPath
    {
      get
      {
        data_path ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", companyName, productName);
        Directory.CreateDirectory(data_path);
        return data_path;
      }
      set => data_path = value;
    }

    /// <summary>
    /// This is a fixed string here, while Unity gives the version of the running engine.
    /// </summary>
    public static string unityVersion => "stand-in";
    public static string companyName => "DefaultCompany";
    public static string productName => "game";
    public static string identifier => "com.DefaultCompany.game";

    /// <summary>
    /// Every UI culture except Russian reads as English in this stub, while Unity's enum covers
    /// many more languages and an unknown value.
    /// </summary>
    public static SystemLanguage systemLanguage =>
      CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English;

    public static void Quit()
    {
      PlayerPrefs.Save();
      Loop.quit = true;
    }

    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

    /// <summary>Host side: runs frames of 0.02 s for the given unscaled time, or until Quit.</summary>
    public static void run_frames(float seconds)
    {
      for (float t = 0; t < seconds - 1e-4f && !Loop.quit; t += 0.02f) Loop.run_frame(0.02f);
    }
  }

  /// <summary>Kept in prefs.txt in the data folder: read on first use, written by Save and on quit.</summary>
  public static class PlayerPrefs
  {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    static string loaded_from;

    static string file => Path.Combine(Application.persistentDataPath, "prefs.txt");

    static Dictionary<string, object> prefs()
    {
      if (loaded_from == file) return values;
      loaded_from = file;
      values.Clear();
      if (File.Exists(file))
        foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
          values[f[1]] = f[0] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture) : (object)float.Parse(f[2], CultureInfo.InvariantCulture);
      return values;
    }

    public static bool HasKey(string key) => prefs().ContainsKey(key);
    public static int GetInt(string key, int defaultValue = 0) => prefs().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0) => prefs().TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    public static void SetInt(string key, int value) => prefs()[key] = value;
    public static void SetFloat(string key, float value) => prefs()[key] = value;

    public static void Save() =>
      File.WriteAllLines(file, prefs().Select(p => (p.Value is int ? "i\t" : "f\t") + p.Key + "\t" + ((IFormattable)p.Value).ToString(null, CultureInfo.InvariantCulture)));
  }

  public static class Resources
  {
    static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    /// <summary>Host side: builds a prefab, kept out of every scene, for Load to hand out.</summary>
    public static void register(string name, Func<GameObject> build)
    {
      Loop.loading++;
      GameObject prefab = build();
      Loop.loading--;
      foreach (GameObject go in Loop.objects.Where(o => o.root() == prefab).ToList()) Loop.objects.Remove(go);
      prefabs[name] = prefab;
    }

    public static Object Load(string path) => prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
  }

  public class WWW
  {
    public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
  }

  public class Sprite : Object { }
  public class AudioClip : Object { }

  public class Material : Object
  {
    public Color color { get; set; } = new Color(1, 1, 1);
  }

  public class Renderer : Component
  {
    public bool enabled { get; set; } = true;
  }

  public class SpriteRenderer : Renderer { }

  public class LineRenderer : Renderer
  {
    public int positionCount { get; set; }
    internal Vector3[] positions = new Vector3[0];
    public void SetPositions(Vector3[] positions) => this.positions = positions.ToArray();
  }

  public class AnimationState
  {
    public float speed { get; set; } = 1;
    public float weight { get; set; } = 1;
  }

  /// <summary>Keeps the clip last played or crossfaded to; clips never end by themselves.</summary>
  public class Animation : Behaviour
  {
    readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
    string current;

    /// <summary>
    /// An unknown name makes a new state here, so the result is never null, while Unity returns
    /// null for a clip the component does not hold.
    /// </summary>
    public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
    public bool isPlaying => current != null;
    public bool IsPlaying(string name) => current == name;
    public bool Play() { current = ""; return true; }
    public bool Play(string animation) { current = animation; return true; }
    /// <summary>
    /// Switches at once with no blend of weights, unlike Unity, which fades over 0.3 s by default.
    /// </summary>
    public void CrossFade(string animation) => current = animation;
    public void Stop() => current = null;
  }

  public class ParticleSystem : Component
  {
    public bool playOnAwake { get; set; } = true;
    public bool loop { get; set; } = true;
    public float duration { get; set; } = 5;
    bool playing;
    float play_time;

    public bool isStopped => !playing || (!loop && Time.time - play_time >= duration);
    public void Play() { if (isStopped) play_time = Time.time; playing = true; }
    public void Stop() => playing = false;
    internal override void awake() { if (playOnAwake) Play(); }
  }

  /// <summary>Orthographic, size 5, on a fixed 1280 x 720 screen.</summary>
  public class Camera : Behaviour
  {
    public Vector3 ScreenToWorldPoint(Vector3 position) =>
      transform.position + new Vector3((position.x - 640) * 5 / 360f, (position.y - 360) * 5 / 360f, position.z);
  }

  public class AudioSource : Behaviour
  {
    public AudioClip clip { get; set; }
    public float pitch { get; set; } = 1;
    public float volume { get; set; } = 1;
    public bool mute { get; set; }
    public bool isPlaying { get; private set; }
    /// <summary>
    /// isPlaying stays true from here on, with or without a clip, while Unity clears it once the
    /// clip ends.
    /// </summary>
    public void Play() => isPlaying = true;
  }
}
