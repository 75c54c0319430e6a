using System.Collections.Generic;

/// <summary>
/// Shows the scene's pop-ups by type and keeps the open ones stacked: the one beneath the top is
/// sent to the back, and comes back to the front when the top one hides.
/// </summary>
public class PopUpManager : MonoSingleton<PopUpManager> {
  public enum PopUpType {
    UNLOCKAT,
    INTERNET_REQUIRED,
    TOURNAMENT,
    TOURNAMENT_INTERNET_REQUIRED,
    TOURNAMENT_LEAVE_CONFIRM,
    TOURNAMENT_PRESTIGE,
    TOURNAMENT_TIER_INFO,
    TOURNAMENT_TIER_UPDATE,
    TOURNAMENT_TIER_PROMOTION
  }

  /// <summary>
  /// The scene's pop-ups, one a PopUpType, in the enum's order.
  /// </summary>
  public PopUp[] popUps;

  readonly List<PopUp> stack = new List<PopUp>();

  public PopUp GetPopUp(PopUpType type) {
    return popUps[(int)type];
  }

  /// <summary>
  /// Shows the pop-up of type on top of the others (at once when isInstant, else with its effect)
  /// and returns it.
  /// </summary>
  public PopUp ShowPopUp(PopUpType type, bool isSilent = false, bool isInstant = false) {
    PopUp popUp = GetPopUp(type);
    if (stack.Count > 0 && stack[stack.Count - 1] != popUp) {
      stack[stack.Count - 1].SendToBack();
    }
    stack.Remove(popUp);
    stack.Add(popUp);
    if (isInstant) {
      popUp.ShowPopUp(isSilent);
    } else {
      popUp.ShowPopUpWithEffect(isSilent);
    }
    return popUp;
  }

  public void HidePopUp(PopUpType type) {
    GetPopUp(type).HidePopUp();
  }

  /// <summary>
  /// Called by a pop-up that hides; when it was on top, the one beneath comes back to the front.
  /// </summary>
  public void RemoveFromStack(PopUp popUp) {
    bool wasOnTop = stack.Count > 0 && stack[stack.Count - 1] == popUp;
    stack.Remove(popUp);
    if (wasOnTop && stack.Count > 0) {
      stack[stack.Count - 1].BringToFront();
    }
  }
}
