/// <summary>
/// A button that opens its mini pop-up, and closes it when clicked again. The title and description
/// are the texts set in the scene.
/// </summary>
public class MinipopupBasicButton : SpriteButton {
  public BasicMiniPopup miniPopup;
  public string popupTitle;
  public string popupDesc;

  public void Init() {
    OnClick += () => miniPopup.gameObject.SetActive(!miniPopup.gameObject.activeSelf);
  }
}
