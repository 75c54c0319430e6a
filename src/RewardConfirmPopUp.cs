using System;

/// <summary>
/// A pop-up that shows a reward with its options: the player's click on an option closes it and
/// reports which option.
/// </summary>
public class RewardConfirmPopUp : PopUp {
  public tk2dTextMesh messageText;

  /// <summary>
  /// One button an option, each with its label in its children; set in the scene.
  /// </summary>
  public SpriteButton[] optionButtons;

  Action<int> onChosen;

  public override bool Init() {
    if (base.Init()) {
      for (int i = 0; i < optionButtons.Length; i++) {
        int option = i;
        optionButtons[i].OnClick += () => OptionButtonClickHandler(option);
      }
      return true;
    }
    return false;
  }

  /// <summary>
  /// Shows message with a button for each option; onChosen gets the index of the one clicked.
  /// </summary>
  public void Show(string message, string[] options, Action<int> onChosen) {
    this.onChosen = onChosen;
    messageText.SetText(message);
    for (int i = 0; i < optionButtons.Length; i++) {
      optionButtons[i].gameObject.SetActive(i < options.Length);
      if (i < options.Length) {
        optionButtons[i].GetComponentInChildren<tk2dTextMesh>().SetText(options[i]);
      }
    }
    ShowPopUpWithEffect();
  }

  void OptionButtonClickHandler(int option) {
    HidePopUp();
    onChosen(option);
  }
}
