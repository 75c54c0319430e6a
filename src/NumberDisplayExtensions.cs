using System;

/// <summary>
/// How the game shows big amounts.
/// </summary>
public static class NumberDisplayExtensions {
  static readonly string[] suffixes = { "", "K", "M", "B", "T" };

  /// <summary>
  /// Thousands shortened with a suffix and at most two decimals: 999 gives "999", 1234567 gives
  /// "1.23M".
  /// </summary>
  public static string ToGameDisplayString(this double value) {
    int index = 0;
    while (Math.Round(value, 2) >= 1000 && index < suffixes.Length - 1) {
      value /= 1000;
      index++;
    }
    return value.ToString("0.##") + suffixes[index];
  }
}
