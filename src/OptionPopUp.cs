/// <summary>
/// A pop-up that asks a question: no closes it, yes is answered by the subclass.
/// </summary>
public class OptionPopUp : PopUp {
  public SpriteButton yesButton;
  public SpriteButton noButton;

  public override bool Init() {
    if (base.Init()) {
      yesButton.OnClick += YesButtonClickHandler;
      noButton.OnClick += NoButtonClickHandler;
      return true;
    }
    return false;
  }

  /// <summary>
  /// The subclass acts on the answer and closes the pop-up.
  /// </summary>
  protected virtual void YesButtonClickHandler() {
  }

  protected virtual void NoButtonClickHandler() {
    HidePopUp();
  }
}
