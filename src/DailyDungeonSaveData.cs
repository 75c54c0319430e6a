using System;

/// <summary>
/// Saved daily dungeon progress, including boss state and pending rewards.
/// </summary>
public class DailyDungeonSaveData {

  /// <summary>
  /// Flag recording whether this data has been migrated.
  /// </summary>
  public bool Migrate;

  /// <summary>
  /// Current boss hp
  /// </summary>
  public BigNumber BossHp;

  /// <summary>
  /// Total uncollected reward get from killing boss
  /// </summary>
  public DailyDungeonManager.Reward Uncollected;

  /// <summary>
  /// Time of the last fight, stored as a plain DateTime.
  /// </summary>
  public DateTime LastFight;

  /// <summary>
  /// Total time DailyDungeon occurred
  /// </summary>
  public int Days;

}
