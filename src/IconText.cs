using UnityEngine;

/// <summary>
/// A text with an icon beside it.
/// </summary>
public class IconText : MonoBehaviour {
  public tk2dTextMesh text;
  public tk2dBaseSprite icon;
}
