using System.Collections.Generic;
using Services;

/// <summary>
/// Sends the game's design events to the analytics service.
/// </summary>
public static class AnalyticsManager {
  public static void SendDesignEvent(string eventName) {
    Analytics.SendDesignEvent(eventName);
  }

  /// <summary>
  /// Sends eventName only the first time ever for uniqueId: the ids sent are kept in the save, which
  /// is written at once.
  /// </summary>
  public static void SendUniqueDesignEvent(string uniqueId, string eventName) {
    AnalyticsManagerSaveData data = SaveGameSystem.Instance.Data.AnalyticsManager;
    if (data.Unique == null) {
      data.Unique = new List<string>();
    }
    if (data.Unique.Contains(uniqueId)) {
      return;
    }
    data.Unique.Add(uniqueId);
    SendDesignEvent(eventName);
    MonoSingleton<GameManager>.Instance.SaveGame();
  }
}
