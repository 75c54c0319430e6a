/*
 * Reads the player's saved name, prestige count, last prestige date and progress, and adds gems,
 * all through SaveGameSystem's current data.
 */
using System;

/// <summary>
/// The player, as saved.
/// </summary>
public class PlayerSystem : MonoSingleton<PlayerSystem> {
  /// <summary>
  /// Read afresh on each access, so it follows the data that SaveGameSystem.Load puts in place.
  /// </summary>
  PlayerSaveData Data {
    get { return SaveGameSystem.Instance.Data.Player; }
  }

  public string Name {
    get { return Data.Name; }
  }

  public int PrestigeCount {
    get { return Data.PrestigeCount; }
  }

  public DateTime LastPrestigeDate {
    get { return Data.LastPrestigeDate; }
  }

  public int Progress {
    get { return Data.Progress; }
  }

  public void AddGems(int amount) {
    Data.Gems += amount;
  }
}
