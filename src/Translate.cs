/*
 * Replaces the text of this object's UI Text with its translation once, at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translate : MonoBehaviour {
  void Start () {
    Text component = gameObject.GetComponent<Text>();
    if (component) {
      component.text = LocalizationManager.Translate(component.text);
    }
  }
}
