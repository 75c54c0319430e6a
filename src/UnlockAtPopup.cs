/// <summary>
/// Tells the player what unlocks a feature.
/// </summary>
public class UnlockAtPopup : PopUp {
  public tk2dTextMesh messageText;

  /// <summary>
  /// Shows the localised text of key in sheet as the message.
  /// </summary>
  public void SetMessageTextId(string key, string sheet) {
    messageText.SetLanguageText(key, sheet);
  }
}
