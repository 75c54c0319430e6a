using UnityEngine;

/// <summary>
/// A text with an icon beside it; the text may hold tk2d colour codes.
/// </summary>
public class IconText : MonoBehaviour {
  public tk2dTextMesh textMesh;
  public tk2dBaseSprite iconSprite;

  /// <summary>
  /// Sets the text (committed again when forceCommit is set), and hides the icon when isIconHidden.
  /// </summary>
  public void SetText(string text, bool forceCommit, bool isIconHidden) {
    textMesh.SetText(text, forceCommit);
    iconSprite.gameObject.SetActive(!isIconHidden);
  }
}
