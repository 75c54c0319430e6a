using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class TournamentManagerTests : SceneTest {
  const string Tournament = @"{ ""joinStart"": ""2024-05-01T00:00:00Z"", ""joinEnd"": ""2024-05-02T00:00:00Z"", ""end"": ""2024-05-04T00:00:00Z"",
    ""rooms"": { ""r1"": { ""playerEnd"": ""2024-05-03T00:00:00Z"", ""players"": [
      { ""name"": ""F"", ""progress"": 600 }, { ""name"": ""A"", ""progress"": 1200 }, { ""name"": ""B"", ""progress"": 1100 },
      { ""name"": ""Me"", ""progress"": 1000 }, { ""name"": ""C"", ""progress"": 900 }, { ""name"": ""D"", ""progress"": 800 },
      { ""name"": ""E"", ""progress"": 700 }, { ""name"": ""G"", ""progress"": 500 }, { ""name"": ""H"", ""progress"": 400 },
      { ""name"": ""I"", ""progress"": 300 }, { ""name"": ""J"", ""progress"": 200 }, { ""name"": ""K"", ""progress"": 100 } ] } } }";

  readonly List<TournamentManager.ServerResult> results = new List<TournamentManager.ServerResult>();

  /// <summary>
  /// Starts the game with the player "Me" in room r1 of the server's tournament.
  /// </summary>
  static TournamentManager StartTournament(string serverTime = "2024-05-02T12:00:00Z", int progress = 0, int trophies = 0) {
    GameStartTests.StartGame(@"{ ""Player"": { ""Name"": ""Me"", ""Progress"": " + progress + @" },
      ""TournamentManager"": { ""RoomId"": ""r1"", ""Date"": ""2024-05-01T00:00:00Z"", ""Trophies"": " + trophies + " } }", serverTime);
    GameServer.Data["tournament"] = JObject.Parse(Tournament);
    return TournamentManager.Instance;
  }

  static string Names(List<TournamentManager.TournamentRankingData> list) {
    return string.Join(",", list.Select(r => r.rank + r.name));
  }

  [Fact]
  public void PrizeBandsRunFromTheirLowerBoundToTheNextOneAndTheLastOneToTheRoomSize() {
    TournamentManager manager = StartTournament();
    TournamentPrizeSettings[] prizes = manager.GetCurrentTierSettings().prizes;
    Assert.Equal(new[] { 1, 2, 4, 11 }, prizes.Select(p => p.rankLowerBound));
    int[] bandOfRank = new[] { 1, 2, 3, 4, 10, 11, 50, 500 }.Select(rank => Array.IndexOf(prizes, manager.GetPrizeSetting(manager.PlayerTier, rank))).ToArray();
    Assert.Equal(new[] { 0, 1, 1, 2, 2, 3, 3, 3 }, bandOfRank);
    Assert.Equal(FormulaSettings.Instance.tournamentVars.defaultMaxPlayersPerRoom, manager.defaultMaxPlayersPerRoom);
    Assert.NotSame(manager.GetPrizeSetting(2, 1), manager.GetPrizeSetting(3, 1));
  }

  [Fact]
  public void RankingWithThePlayerInTheTopListsTheRoomByProgressAndTheNeighbours() {
    TournamentManager manager = StartTournament();
    int updates = 0;
    manager.OnRankingUpdated += () => updates++;
    manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add);
    Run(0.2f);
    Assert.True(manager.IsRetrieveInProgress);
    Assert.Null(manager.LastRankingUpdateTime);
    Run(0.4f);
    Assert.False(manager.IsRetrieveInProgress);
    Assert.Equal(new[] { TournamentManager.ServerResult.SUCCESS }, results);
    Assert.Equal(1, updates);
    Assert.Equal("1A,2B,3Me,4C,5D,6E,7F,8G,9H,10I,11J,12K", Names(manager.RankingsList));
    Assert.Equal(2, manager.PlayerCurrentRankingIndex);
    Assert.Equal("1A,2B,3Me,4C,5D", Names(manager.AdjacentRankingList));
    Assert.Equal(TimeManager.Instance.ServerUtcTime, manager.LastRankingUpdateTime.Value, TimeSpan.FromSeconds(0.1));
    Assert.Equal(new DateTime(2024, 5, 3), manager.TournamentPlayerEndTime);
  }

  [Fact]
  public void UploadReplacesThePlayersProgressSoTheRankingPutsThePlayerOutsideTheTop() {
    TournamentManager manager = StartTournament(progress: 250);
    MissionManager.Instance.CreateTournamentMission(manager.TournamentDate);
    Assert.True(manager.HasPendingUploadProgress);
    manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, PlayerSystem.Instance.Name, 0, results.Add);
    manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, PlayerSystem.Instance.Name, 0, results.Add);
    Assert.True(manager.IsUploadInProgress);
    Assert.Equal(new[] { TournamentManager.ServerResult.UPLOAD_IN_PROGRESS }, results);
    manager.WaitForUploadInProgress(() => manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add));
    Run(1.2f);
    Assert.Equal(TournamentManager.ServerResult.SUCCESS, results[1]);
    Assert.Equal(TournamentManager.ServerResult.SUCCESS, results[2]);
    Assert.False(manager.HasPendingUploadProgress);
    Assert.Equal(12, manager.RankingsList.Count);
    Assert.Equal(9, manager.PlayerCurrentRankingIndex);
    Assert.Equal(250, manager.RankingsList[9].progress);
    Assert.Equal("8H,9I,10Me,11J,12K", Names(manager.AdjacentRankingList));
    Assert.Equal(250, MissionManager.Instance.TournamentMission.CurrentProgress);
  }

  [Fact]
  public void TrophiesPromoteOnlyWhenTheyReachTheNextTiersRequirement() {
    TournamentManager manager = StartTournament(trophies: 90);
    Assert.Same(manager.GetDefaultTierSettings(), manager.GetCurrentTierSettings());
    Assert.False(manager.AddTrophy(9));
    Assert.True(manager.AddTrophy(1));
    Assert.Equal(100, manager.PlayerTrophies);
    Assert.Equal(2, manager.PlayerTier);
    Assert.True(manager.GetCurrentTierSettings().tier < manager.GetDefaultTierSettings().tier);
    Assert.False(manager.AddTrophy(199));
    Assert.True(manager.AddTrophy(50));
    Assert.Equal(1, manager.PlayerTier);
  }

  [Theory]
  [InlineData("2024-04-30T12:00:00Z", false, false, false)]
  [InlineData("2024-05-01T12:00:00Z", true, false, false)]
  [InlineData("2024-05-02T12:00:00Z", false, false, false)]
  [InlineData("2024-05-03T12:00:00Z", false, true, false)]
  [InlineData("2024-05-04T12:00:00Z", false, true, true)]
  public void TimeFlagsFollowServerTimeOnceTheTimesAreKnown(string serverTime, bool joinOpen, bool playerEnded, bool ended) {
    TournamentManager manager = StartTournament(serverTime);
    Assert.False(manager.HasValueForTournamentJoinEndTime || manager.HasValueForTournamentPlayerEndTime || manager.HasValueForTournamentEndTime);
    Assert.False(manager.IsTournamentAvailableForJoin || manager.HasPlayerTournamentEnded || manager.HasTournamentEnded);
    manager.CheckTimeLeftToJoinTournament(results.Add);
    manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId);
    Run(0.6f);
    Assert.True(manager.HasValueForTournamentJoinStartTime && manager.HasValueForTournamentJoinEndTime);
    Assert.True(manager.HasValueForTournamentPlayerEndTime && manager.HasValueForTournamentEndTime);
    Assert.Equal(joinOpen, manager.IsTournamentAvailableForJoin);
    Assert.Equal(playerEnded, manager.HasPlayerTournamentEnded);
    Assert.Equal(ended, manager.HasTournamentEnded);
  }

  [Fact]
  public void ServerCallsAnswerNoInternetWhenUnreachableAndFailedForAnUnknownRoom() {
    TournamentManager manager = StartTournament(progress: 250);
    Application.internetReachability = NetworkReachability.NotReachable;
    try {
      Assert.False(manager.IsConnectionReachable);
      manager.CheckTimeLeftToJoinTournament(results.Add);
      manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, "Me", 0, results.Add);
      manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add);
      Run(0.6f);
    } finally {
      Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
    Assert.Equal(Enumerable.Repeat(TournamentManager.ServerResult.NO_INTERNET, 3), results);
    Assert.True(manager.HasPendingUploadProgress);
    Assert.Empty(manager.RankingsList);
    Assert.Null(manager.LastRankingUpdateTime);
    manager.RetrieveTournamentRoomPlayersRanking("r9", results.Add);
    Run(0.6f);
    Assert.Equal(TournamentManager.ServerResult.FAILED, results[3]);
  }
}
