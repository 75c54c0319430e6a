using UnityEngine;

/// <summary>
/// A scene singleton: Instance finds the one object of T in the scene, or creates it.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
  static T instance;

  public static T Instance {
    get {
      if (!isInstanceReady) {
        instance = new GameObject(typeof(T).Name).AddComponent<T>();
      }
      return instance;
    }
  }

  /// <summary>
  /// True once the object of T exists in the scene.
  /// </summary>
  public static bool isInstanceReady {
    get {
      if (instance == null) {
        instance = FindObjectOfType<T>();
      }
      return instance != null;
    }
  }
}
