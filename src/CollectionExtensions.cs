using System.Collections.Generic;

/// <summary>
/// Helpers on arrays and lists.
/// </summary>
public static class CollectionExtensions {
  /// <summary>
  /// A random element.
  /// </summary>
  public static T Choice<T>(this T[] array) {
    return array[UnityEngine.Random.Range(0, array.Length)];
  }

  /// <summary>
  /// True when index is inside the list: 0 &lt;= index &lt; Count.
  /// </summary>
  public static bool HasIndex<T>(this IList<T> list, int index) {
    return index >= 0 && index < list.Count;
  }
}
