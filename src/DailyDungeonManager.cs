using System;

/// <summary>
/// The daily dungeon; here only the container of its reward type.
/// </summary>
public class DailyDungeonManager {
  /// <summary>
  /// A reward collected from killing the boss.
  /// </summary>
  [Serializable]
  public class Reward {
  }
}
