/*
 * Starts the game against a temporary save folder and a faked server time, then checks that saving
 * twice adds play time only once. The pop-up and tournament tests also start through StartGame,
 * then add their own server data or scene objects before running the clock.
 */
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class GameStartTests : SceneTest {
  public const string Save = @"{
    ""Player"": { ""Name"": ""Ada"", ""PrestigeCount"": 3, ""LastPrestigeDate"": ""2024-05-01T10:00:00Z"", ""Progress"": 1234 },
    ""Statistics"": { ""AccumulatedGold"": 1234567, ""AccumulatedClicks"": 98765, ""AccumulatedMonsterKills"": 4321,
      ""AccumulatedBossKills"": 210, ""AccumulatedCriticals"": 1500, ""HighestDistanceReached"": 1234, ""AccumulatedPrestiges"": 3,
      ""AccumulatedGoldenMonstersKilled"": 12, ""AccumulatedPlayTime"": 3600, ""AccumulatedRelicsCollected"": 45, ""AccumulatedFairiesActivated"": 67 },
    ""GlobalStats"": { ""AllCreatureDamageIncrease"": 25, ""AllKrillDamageIncrease"": 10, ""AllCrabDamageIncrease"": 15,
      ""AllLobsterDamageIncrease"": 20, ""GoldDropped"": 50 },
    ""AutoCreatureLevels"": [10, 5, 3],
    ""Evolutions"": [[true, true, false, false], [true, false], [false, false, false]] }";

  /// <summary>
  /// The server argument is pasted right after the serverTime member, so a non-empty value must
  /// begin with a comma to keep the JSON valid.
  /// </summary>
  public static string StartGame(string save, string serverTime = "2024-05-01T12:30:00Z", string server = "") {
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    // A fresh folder per call keeps saves apart, and SceneTest.Dispose deletes folders with this
    // prefix.
    Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(Application.persistentDataPath);
    if (save != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "save.json"), save);
    GameServer.Data = JObject.Parse("{ \"serverTime\": \"" + serverTime + "\"" + server + " }");
    Facebook.Shares.Clear();
    new GameObject("GameManager").AddComponent<GameManager>();
    return Path.Combine(Application.persistentDataPath, "save.json");
  }

  [Fact]
  public void WithoutASaveTheGameStartsNewAndSavingAddsOnlyTheUnsavedPlayTime() {
    StartGame(null);
    Assert.Equal(0, PlayerSystem.Instance.PrestigeCount);
    Run(5.5f);
    GameManager.Instance.SaveGame();
    Run(2.5f);
    GameManager.Instance.SaveGame();
    // Adding all the time since start at each save would give 5.5 + 8 = 13.5; only the 2.5 s since
    // the first save may be added.
    Assert.Equal(8, StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPlayTime), 2);
  }
}
