using System;
using System.Collections.Generic;

/// <summary>
/// The saved player.
/// </summary>
public class PlayerSaveData {
  public string Name;
  public int PrestigeCount;

  /// <summary>
  /// UTC time of the last prestige; meaningless while PrestigeCount is zero.
  /// </summary>
  public DateTime LastPrestigeDate;

  /// <summary>
  /// Distance progress; features unlock at a required progress.
  /// </summary>
  public int Progress;

  public int Gems;
  public int SkillPoints;
  public List<CrystalData> Crystals = new List<CrystalData>();
}
