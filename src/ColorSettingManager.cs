using UnityEngine;

/// <summary>
/// The colours of the game's texts.
/// </summary>
public class ColorSettingManager : MonoSingleton<ColorSettingManager> {
  /// <summary>
  /// Colour of names and bonuses inside texts.
  /// </summary>
  public Color uiNameColor;

  /// <summary>
  /// Colour of amounts and times inside texts.
  /// </summary>
  public Color uiStatHighlightColor;
}
