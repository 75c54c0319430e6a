using System;

/// <summary>
/// The daily dungeon, whose boss gives rewards when it is killed.
/// </summary>
public class DailyDungeonManager {
  /// <summary>
  /// A reward collected from killing the boss.
  /// </summary>
  [Serializable]
  public class Reward {
  }
}
