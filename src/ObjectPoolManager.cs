using UnityEngine;

/// <summary>
/// The scene's object pools, each a child object named after its pool.
/// </summary>
public class ObjectPoolManager : MonoSingleton<ObjectPoolManager> {
  /// <summary>
  /// The pool of that name, or null when there is none.
  /// </summary>
  public ObjectPool GetPool(string name) {
    Transform pool = transform.Find(name);
    return pool == null ? null : pool.GetComponent<ObjectPool>();
  }
}
