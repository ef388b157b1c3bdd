/*
 * Receives Unity's OnBecameInvisible callback and takes no action on it.
 */
using UnityEngine;

public class line_pref : MonoBehaviour {
  void OnBecameInvisible() {
  }
}
