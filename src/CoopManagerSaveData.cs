/*
 * Save fields for the co-op manager: level, experience, entry and contribution times, kill and
 * chest counters, thanks, and chest flags.
 */
using System;

/// <summary>
/// - OldVersion
/// </summary>
public class CoopManagerSaveData {

  public int Lvl;

  public int Exp;

  public int AllyExp;

  public DateTime Entry;

  public int Diff;

  public int Kill;

  public int Chest;

  public DateTime? LastContribution;

  public long Thanks;

  public int AdjustedChests;

  /// <summary>
  /// Event chest count
  /// </summary>
  public int EventChest;

  public bool NewChests;

}
