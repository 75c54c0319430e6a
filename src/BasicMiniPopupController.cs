using UnityEngine;

/// <summary>
/// Closes a screen's mini pop-ups at once.
/// </summary>
public class BasicMiniPopupController : MonoBehaviour {
  /// <summary>
  /// The screen's mini pop-ups, set in the scene.
  /// </summary>
  public BasicMiniPopup[] miniPopups;

  public void CloseAllPopup() {
    foreach (BasicMiniPopup miniPopup in miniPopups) {
      miniPopup.gameObject.SetActive(false);
    }
  }
}
