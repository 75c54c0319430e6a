/// <summary>
/// The game's screen: the back button and the effects shown over the screen.
/// </summary>
public class UIManager : MonoSingleton<UIManager> {
  /// <summary>
  /// False while an effect blocks the back button.
  /// </summary>
  public bool IsBackButtonEnabled { get; set; } = true;
}
