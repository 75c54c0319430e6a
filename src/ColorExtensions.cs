using UnityEngine;

/// <summary>
/// Helpers on Color.
/// </summary>
public static class ColorExtensions {
  /// <summary>
  /// The tk2d inline colour code (^C and RRGGBBAA) that colours the text after it.
  /// </summary>
  public static string ToTk2dTextColorCode(this Color color) {
    return string.Format("^C{0:X2}{1:X2}{2:X2}{3:X2}", ToByte(color.r), ToByte(color.g), ToByte(color.b), ToByte(color.a));
  }

  static int ToByte(float channel) {
    return (int)System.Math.Round(Mathf.Clamp01(channel) * 255);
  }
}
