// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>A text label: its text and tint.</summary>
public class tk2dTextMesh : MonoBehaviour {
  public string text { get; set; } = "";
  public Color color { get; set; } = Color.white;

  /// <summary>Rebuilds the mesh in tk2d; nothing to do here.</summary>
  public void Commit() {
  }
}
