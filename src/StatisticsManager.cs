using System.Collections.Generic;

/// <summary>
/// The player's all-time statistics, kept in the save.
/// </summary>
public class StatisticsManager : MonoSingleton<StatisticsManager> {
  public enum AllTimeStatisticsType {
    AccumulatedGold,
    AccumulatedClicks,
    AccumulatedMonsterKills,
    AccumulatedBossKills,
    AccumulatedCriticals,
    HighestDistanceReached,
    AccumulatedPrestiges,
    AccumulatedGoldenMonstersKilled,
    AccumulatedPlayTime,
    AccumulatedRelicsCollected,
    AccumulatedFairiesActivated,
    AccumulatedSkillPointsCollected
  }

  Dictionary<AllTimeStatisticsType, double> Statistics {
    get { return SaveGameSystem.Instance.Data.Statistics; }
  }

  /// <summary>
  /// The total of type; zero when nothing was recorded. Play time is in seconds.
  /// </summary>
  public double GetStatistic(AllTimeStatisticsType type) {
    double value;
    Statistics.TryGetValue(type, out value);
    return value;
  }

  /// <summary>
  /// Adds value to the total of type.
  /// </summary>
  public void UpdateStatistic(AllTimeStatisticsType type, double value) {
    Statistics[type] = GetStatistic(type) + value;
  }
}
