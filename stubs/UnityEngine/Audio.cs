// Stand-in for the Unity engine's audio mixer, not the engine: it keeps each exposed value.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
  public class AudioMixer : Object
  {
    readonly Dictionary<string, float> values = new Dictionary<string, float>();
    public bool SetFloat(string name, float value) { values[name] = value; return true; }
    public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
  }
}
