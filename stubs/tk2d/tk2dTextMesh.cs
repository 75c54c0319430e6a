// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>
/// A text label: its text, tint and own scale.
/// </summary>
public class tk2dTextMesh : MonoBehaviour {
  /// <summary>The text shown.</summary>
  public string text { get; set; } = "";

  /// <summary>Tint, alpha included; white by default.</summary>
  public Color color { get; set; } = Color.white;

  /// <summary>The text's own scale; one by default.</summary>
  public Vector3 scale { get; set; } = Vector3.one;

  /// <summary>Rebuilds the mesh in tk2d; here there is nothing to do, the values are already set.</summary>
  public void Commit() {
  }
}
