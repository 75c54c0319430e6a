using System;

/// <summary>
/// A bonus to one of the game's stats, in percent; its texts come from the localisation sheet.
/// </summary>
[Serializable]
public class Stat {
  public enum StatType {
    AllCreatureDamage,
    GoldDropped
  }

  public StatType type;
  public int amount;

  /// <summary>
  /// The stat's name (key STAT_NAME_ and the type).
  /// </summary>
  public string GetName() {
    return Language.Get("STAT_NAME_" + type);
  }

  /// <summary>
  /// The stat's description, a format with {0} the amount and {1}, {2} colour codes around it (key
  /// STAT_DESC_ and the type).
  /// </summary>
  public static string GetDescriptionFormat(StatType type) {
    return Language.Get("STAT_DESC_" + type);
  }
}
