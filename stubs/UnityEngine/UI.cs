// Stand-in for the Unity engine's UI, not the engine: the controls keep the state the scripts
// set, a host clicks a Button by invoking its onClick, and a Slider calls its onValueChanged.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
  public delegate void UnityAction();
  public delegate void UnityAction<T0>(T0 arg0);

  public class UnityEvent
  {
    readonly List<UnityAction> listeners = new List<UnityAction>();
    public void AddListener(UnityAction call) => listeners.Add(call);
    public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
  }

  public class UnityEvent<T0>
  {
    readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
    public void AddListener(UnityAction<T0> call) => listeners.Add(call);
    public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
  }
}

namespace UnityEngine
{
  public class CanvasRenderer : Component
  {
    float alpha = 1;
    public void SetAlpha(float alpha) => this.alpha = alpha;
    public float GetAlpha() => alpha;
  }
}

namespace UnityEngine.UI
{
  public class Graphic : Behaviour
  {
    public Color color { get; set; } = new Color(1, 1, 1);

    /// <summary>No fading here: the CanvasRenderer takes the target alpha at once.</summary>
    public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => GetComponent<CanvasRenderer>()?.SetAlpha(alpha);
  }

  public class Image : Graphic
  {
    public Sprite sprite { get; set; }
  }

  public class Text : Graphic
  {
    public string text { get; set; } = "";
  }

  public class Selectable : Behaviour
  {
    public bool interactable { get; set; } = true;
  }

  public class Button : Selectable
  {
    public class ButtonClickedEvent : UnityEvent { }
    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
  }

  public class Toggle : Selectable
  {
    public bool isOn { get; set; }
  }

  public class Slider : Selectable
  {
    float current;
    public class SliderEvent : UnityEvent<float> { }
    public SliderEvent onValueChanged { get; } = new SliderEvent();

    /// <summary>Setting a new value calls the value-changed listeners, as a script's set does in the engine.</summary>
    public float value
    {
      get => current;
      set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
    }
  }
}
