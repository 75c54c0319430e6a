using UnityEngine;

/// <summary>
/// A small pop-up with a title and a description, opened by its button.
/// </summary>
public class BasicMiniPopup : MonoBehaviour {
  public tk2dTextMesh titleText;
  public tk2dTextMesh descText;

  public void SetTitle(string title) {
    titleText.SetText(title);
  }

  public void SetDesc(string desc) {
    descText.SetText(desc);
  }
}
