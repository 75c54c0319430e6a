/*
 * Checks the tournament manager against the fake server room TournamentPopUpTests.Room, where the
 * player is fourth among twelve with 900 progress. Server answers arrive only as the simulated
 * clock runs, so each test runs the clock before it reads results, flags or lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class TournamentManagerTests : SceneTest {
  readonly List<TournamentManager.ServerResult> results = new List<TournamentManager.ServerResult>();

  /// <summary>
  /// The default server time falls after the join window and before the room's player end. The
  /// tournament data is added after the game starts, so the manager meets it only on later calls.
  /// </summary>
  static TournamentManager StartTournament(string serverTime = "2024-05-02T12:00:00Z", int progress = 0, int trophies = 0) {
    GameStartTests.StartGame(@"{ ""Player"": { ""Name"": ""Me"", ""Progress"": " + progress + @" },
      ""TournamentManager"": { ""RoomId"": ""r1"", ""Date"": ""2024-05-01T00:00:00Z"", ""Trophies"": " + trophies + " } }", serverTime);
    GameServer.Data["tournament"] = JObject.Parse(TournamentPopUpTests.Room);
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
    // Ranks 2 and 3 share band 1, and ranks 4 to 10 share band 2; 11, 50 and 500 all fall in the
    // last band, though the room has only twelve players.
    int[] bandOfRank = new[] { 1, 2, 3, 4, 10, 11, 50, 500 }.Select(rank => Array.IndexOf(prizes, manager.GetPrizeSetting(manager.PlayerTier, rank))).ToArray();
    Assert.Equal(new[] { 0, 1, 1, 2, 2, 3, 3, 3 }, bandOfRank);
    Assert.NotSame(manager.GetPrizeSetting(2, 1), manager.GetPrizeSetting(3, 1));
  }

  [Fact]
  public void RankingWithThePlayerInTheTopListsTheRoomByProgressAndTheNeighbours() {
    TournamentManager manager = StartTournament();
    manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add);
    Run(0.2f);
    // At 0.2 s the request is still pending and no update time is set; by 0.6 s it has answered.
    Assert.True(manager.IsRetrieveInProgress);
    Assert.Null(manager.LastRankingUpdateTime);
    Run(0.4f);
    Assert.False(manager.IsRetrieveInProgress);
    Assert.Equal(new[] { TournamentManager.ServerResult.SUCCESS }, results);
    // Ranked by progress, highest first, the player's 900 follows 1500, 1100 and 950, which gives
    // rank 4 at index 3 with two neighbours on either side.
    Assert.Equal("1Ann,2Bo,3Cy,4Me,5Di,6Ed,7Fay,8Gus,9Hal,10Ivy,11Jo,12Kim", Names(manager.RankingsList));
    Assert.Equal(3, manager.PlayerCurrentRankingIndex);
    Assert.Equal("2Bo,3Cy,4Me,5Di,6Ed", Names(manager.AdjacentRankingList));
    Assert.Equal(TimeManager.Instance.ServerUtcTime, manager.LastRankingUpdateTime.Value, TimeSpan.FromSeconds(0.1));
  }

  [Fact]
  public void UploadReplacesThePlayersProgressSoTheRankingPutsThePlayerOutsideTheTop() {
    TournamentManager manager = StartTournament(progress: 250);
    MissionManager.Instance.CreateTournamentMission(manager.TournamentDate);
    Assert.True(manager.HasPendingUploadProgress);
    manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, PlayerSystem.Instance.Name, 0, results.Add);
    // The second call comes while the first upload is still in flight, so it answers
    // UPLOAD_IN_PROGRESS at once.
    manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, PlayerSystem.Instance.Name, 0, results.Add);
    Assert.Equal(new[] { TournamentManager.ServerResult.UPLOAD_IN_PROGRESS }, results);
    // The ranking waits for the upload, which gives the order in-progress, upload success, ranking
    // success.
    manager.WaitForUploadInProgress(() => manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add));
    Run(1.2f);
    Assert.Equal(new[] { TournamentManager.ServerResult.UPLOAD_IN_PROGRESS, TournamentManager.ServerResult.SUCCESS, TournamentManager.ServerResult.SUCCESS }, results);
    Assert.False(manager.HasPendingUploadProgress);
    Assert.Equal(12, manager.RankingsList.Count);
    // The uploaded 250 replaces 900 and falls between 300 and 200, so the player drops to rank 10,
    // index 9, with only two rows below.
    Assert.Equal(9, manager.PlayerCurrentRankingIndex);
    Assert.Equal("8Hal,9Ivy,10Me,11Jo,12Kim", Names(manager.AdjacentRankingList));
    Assert.Equal(250, MissionManager.Instance.TournamentMission.CurrentProgress);
  }

  [Fact]
  public void TrophiesPromoteOnlyWhenTheyReachTheNextTiersRequirement() {
    TournamentManager manager = StartTournament(trophies: 90);
    Assert.Same(manager.GetDefaultTierSettings(), manager.GetCurrentTierSettings());
    // 90 + 9 = 99 stays short of the next tier, and 100 reaches it; a smaller tier number is the
    // higher tier.
    Assert.False(manager.AddTrophy(9));
    Assert.True(manager.AddTrophy(1));
    Assert.Equal(100, manager.PlayerTrophies);
    Assert.Equal(2, manager.PlayerTier);
    Assert.True(manager.GetCurrentTierSettings().tier < manager.GetDefaultTierSettings().tier);
    Assert.False(manager.AddTrophy(199));
    // 299 trophies fall short of tier 1, and 349 reach it.
    Assert.True(manager.AddTrophy(50));
    Assert.Equal(1, manager.PlayerTier);
  }

  /// <summary>
  /// The rows go from before the join window, through it, after it, after the room's player end and
  /// after the tournament end.
  /// </summary>
  [Theory]
  [InlineData("2024-04-30T12:00:00Z", false, false, false)]
  [InlineData("2024-05-01T12:00:00Z", true, false, false)]
  [InlineData("2024-05-02T12:00:00Z", false, false, false)]
  [InlineData("2024-05-03T12:00:00Z", false, true, false)]
  [InlineData("2024-05-04T12:00:00Z", false, true, true)]
  public void TimeFlagsFollowServerTimeOnceTheTimesAreKnown(string serverTime, bool joinOpen, bool playerEnded, bool ended) {
    TournamentManager manager = StartTournament(serverTime);
    // Before any answer the times are unknown, so every flag is false whatever the server time.
    Assert.False(manager.IsTournamentAvailableForJoin || manager.HasPlayerTournamentEnded || manager.HasTournamentEnded);
    manager.CheckTimeLeftToJoinTournament(results.Add);
    manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId);
    Run(0.6f);
    Assert.Equal(joinOpen, manager.IsTournamentAvailableForJoin);
    Assert.Equal(playerEnded, manager.HasPlayerTournamentEnded);
    Assert.Equal(ended, manager.HasTournamentEnded);
  }

  [Fact]
  public void ServerCallsAnswerNoInternetWhenUnreachableAndFailedForAnUnknownRoom() {
    TournamentManager manager = StartTournament(progress: 250);
    Application.internetReachability = NetworkReachability.NotReachable;
    try {
      manager.CheckTimeLeftToJoinTournament(results.Add);
      manager.RetryUpdateTournamentRoomPlayer(manager.TournamentRoomId, "Me", 0, results.Add);
      manager.RetrieveTournamentRoomPlayersRanking(manager.TournamentRoomId, results.Add);
      Run(0.6f);
    } finally {
      Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
    // With no network each call answers NO_INTERNET, the upload stays pending and no update time
    // is set.
    Assert.Equal(Enumerable.Repeat(TournamentManager.ServerResult.NO_INTERNET, 3), results);
    Assert.True(manager.HasPendingUploadProgress);
    Assert.Null(manager.LastRankingUpdateTime);
    manager.RetrieveTournamentRoomPlayersRanking("r9", results.Add);
    Run(0.6f);
    // A room id absent from the server data answers FAILED.
    Assert.Equal(TournamentManager.ServerResult.FAILED, results[3]);
  }
}
