using UnityEngine;

/// <summary>
/// Helpers on GameObject.
/// </summary>
public static class GameObjectExtensions {
  /// <summary>
  /// Calls SetActive only when the state changes, so OnEnable and OnDisable do not run again.
  /// </summary>
  public static void SetActiveWithCheck(this GameObject gameObject, bool value) {
    if (gameObject.activeSelf != value) {
      gameObject.SetActive(value);
    }
  }
}
