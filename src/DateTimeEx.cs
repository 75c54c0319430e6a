using System;

/// <summary>
/// Time helpers.
/// </summary>
public static class DateTimeEx {
  /// <summary>
  /// Whole seconds as "H:MM:SS": 7200 gives "2:00:00"; 0, or a time already past, gives "0:00:00".
  /// </summary>
  public static string SecondsToHourMinutesString(double seconds) {
    long total = (long)Math.Floor(Math.Max(0, seconds));
    return string.Format("{0}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
  }
}
