using Services;

/// <summary>
/// The game's start, its save and its Facebook shares.
/// </summary>
public class GameManager : MonoSingleton<GameManager> {
  /// <summary>
  /// The start: the localisation is read when first asked for; the save is loaded, then the server
  /// time is synced and the live events are asked for.
  /// </summary>
  void Awake() {
    SaveGameSystem.Instance.Load();
    TimeManager.Instance.SyncServerTime();
    EventsManager.Instance.LoadEvents();
  }

  public void SaveGame() {
    SaveGameSystem.Instance.Save();
  }

  /// <summary>
  /// Saves the game when it closes.
  /// </summary>
  void OnApplicationQuit() {
    SaveGame();
  }

  /// <summary>
  /// Shares the player's furthest distance, total gold and ecdysis count.
  /// </summary>
  public void ShareFacebookStats() {
    StatisticsManager statistics = StatisticsManager.Instance;
    Facebook.Share(string.Format(
      Language.Get("ui_facebook_share_stats"),
      statistics.GetStatistic(StatisticsManager.AllTimeStatisticsType.HighestDistanceReached).ToString("N0"),
      statistics.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedGold).ToGameDisplayString(),
      statistics.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPrestiges).ToString("N0")));
  }

  /// <summary>
  /// Shares the player's tournament rank and progress.
  /// </summary>
  public void ShareFacebookTournamentResult(int rank, int progress) {
    Facebook.Share(string.Format(Language.Get("ui_facebook_share_tournament"), rank, progress));
  }
}
