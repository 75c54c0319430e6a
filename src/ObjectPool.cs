using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab, reused: an object is free while inactive, and goes back to the pool when it
/// is deactivated.
/// </summary>
public class ObjectPool : MonoBehaviour {
  public GameObject prefab;

  readonly List<GameObject> objects = new List<GameObject>();

  /// <summary>
  /// An inactive object of the pool; when all are in use, a new copy of the prefab. The caller
  /// activates it.
  /// </summary>
  public GameObject RequestObject() {
    foreach (GameObject pooled in objects) {
      if (!pooled.activeSelf) {
        return pooled;
      }
    }
    GameObject created = Instantiate(prefab, transform);
    created.SetActive(false);
    objects.Add(created);
    return created;
  }
}
