/*
 * Extension methods on Transform that destroy all its children, or set one axis of its local
 * position while keeping the other two.
 */
using UnityEngine;

/// <summary>
/// Helpers on Transform.
/// </summary>
public static class TransformExtensions {
  /// <summary>
  /// Destroys every child object.
  /// </summary>
  public static void ClearChildren(this Transform transform) {
    // Walking from the last index down keeps the remaining indexes valid even if a child leaves
    // the list as soon as it is destroyed.
    for (int i = transform.childCount - 1; i >= 0; i--) {
      Object.Destroy(transform.GetChild(i).gameObject);
    }
  }

  public static void SetLocalPositionY(this Transform transform, float y) {
    // Vector3 is a struct, so the position is changed on a copy and then assigned back.
    Vector3 position = transform.localPosition;
    position.y = y;
    transform.localPosition = position;
  }

  public static void SetLocalPositionZ(this Transform transform, float z) {
    Vector3 position = transform.localPosition;
    position.z = z;
    transform.localPosition = position;
  }
}
