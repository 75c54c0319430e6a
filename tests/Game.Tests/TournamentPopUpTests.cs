/*
 * Drives the tournament pop-up, and the pop-ups it opens, through each stage of a tournament
 * against the fake room Room, from joining to claiming, leaving and reloading the save. Start
 * writes a save, starts the game and adds Room to the server data. It also builds a PopUpManager
 * holding one pop-up per type, so whatever a button opens can be checked with Shown. Countdowns
 * are checked as text: each one is the span to a room time, less the time run so far.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Services;
using UnityEngine;
using Xunit;

public class TournamentPopUpTests : SceneTest {
  /// <summary>
  /// The join window lasts a day, the room's player end comes a day after it closes, and the
  /// tournament end a day after that. Twelve players run from 1500 down to 100 progress, and the
  /// player's own entry is fourth at 900.
  /// </summary>
  public const string Room = @"{ ""joinStart"": ""2024-05-01T00:00:00Z"", ""joinEnd"": ""2024-05-02T00:00:00Z"", ""end"": ""2024-05-04T00:00:00Z"",
    ""rooms"": { ""r1"": { ""playerEnd"": ""2024-05-03T00:00:00Z"", ""players"": [ { ""name"": ""Ann"", ""progress"": 1500 },
      { ""name"": ""Bo"", ""progress"": 1100 }, { ""name"": ""Cy"", ""progress"": 950 }, { ""name"": ""Me"", ""progress"": 900 },
      { ""name"": ""Di"", ""progress"": 800 }, { ""name"": ""Ed"", ""progress"": 700 }, { ""name"": ""Fay"", ""progress"": 600 },
      { ""name"": ""Gus"", ""progress"": 500 }, { ""name"": ""Hal"", ""progress"": 400 }, { ""name"": ""Ivy"", ""progress"": 300 },
      { ""name"": ""Jo"", ""progress"": 200 }, { ""name"": ""Kim"", ""progress"": 100 } ] } } }";
  /// <summary>
  /// Starts with a comma so Start can append it after the Player member; 90 trophies is 10 short of
  /// the next tier.
  /// </summary>
  const string InRoom = @", ""TournamentManager"": { ""RoomId"": ""r1"", ""Date"": ""2024-05-01T00:00:00Z"", ""Trophies"": 90, ""UploadedProgress"": 900 }";
  /// <summary>
  /// Running is half a day after the join window closes, and Ended is half a day after the
  /// tournament end.
  /// </summary>
  const string Running = "2024-05-02T12:00:00Z", Ended = "2024-05-04T12:00:00Z";

  TournamentPopUp popUp;

  void Start(string serverTime, string save = "", int progress = 900) {
    GameStartTests.StartGame(@"{ ""Player"": { ""Name"": ""Me"", ""Gems"": 5, ""SkillPoints"": 1, ""Progress"": " + progress + " }" + save + " }", serverTime);
    GameServer.Data["tournament"] = JObject.Parse(Room);
    Engine.Build<UIManager>("UIManager").gameObject.SetActive(true);
    var manager = Engine.Build<PopUpManager>("PopUpManager");
    // Builds one plain pop-up per PopUpType name, so an array index matches its enum value only
    // while the enum counts from zero in declaration order; the two entries below swap in the real
    // types.
    manager.popUps = Enum.GetNames(typeof(PopUpManager.PopUpType)).Select(name => Engine.Build<PopUp>(name)).ToArray();
    manager.popUps[(int)PopUpManager.PopUpType.TOURNAMENT_LEAVE_CONFIRM] = Engine.Build<TournamentLeaveConfirmPopUp>("confirm");
    popUp = Engine.Build<TournamentPopUp>("tournament");
    manager.popUps[(int)PopUpManager.PopUpType.TOURNAMENT] = popUp;
    popUp.leaderboardItemPrefab = Engine.Build<TournamentLeaderboardItem>("row").gameObject;
    popUp.joinPrizeItems = Items(popUp, 3);
    popUp.prizeItems = Items(popUp, 4);
    popUp.tierIcons = new tk2dBaseSprite[] { new GameObject("icon").AddComponent<tk2dSprite>() };
    popUp.tierIcons[0].Collection = new GameObject("art").AddComponent<tk2dSpriteCollectionData>();
    popUp.tierIcons[0].Collection.spriteDefinitions = new[] { new tk2dSpriteDefinition { name = "tier_bronze" } };
    popUp.tierNameTexts = new[] { new GameObject("name").AddComponent<tk2dTextMesh>() };
    popUp.trophiesTexts = new[] { new GameObject("trophies").AddComponent<tk2dTextMesh>() };
    popUp.tierInfoButtons = new SpriteButton[0];
  }

  static string InRoomWithMission(int progress) {
    // Adds a tournament mission at the given progress, with one unclaimed reward.
    return InRoom + @", ""MissionManager"": { ""TournamentMission"": { ""id"": ""tournament_distance_2"", ""CurrentProgress"": " + progress + @", ""RewardsClaimed"": [false] } }";
  }

  static TournamentPrizeItem[] Items(PopUp popUp, int count) {
    return Enumerable.Range(0, count).Select(i => Engine.Build<TournamentPrizeItem>("prize", popUp.transform)).ToArray();
  }

  static void Show() {
    PopUpManager.Instance.ShowPopUp(PopUpManager.PopUpType.TOURNAMENT, false, false);
  }

  static bool Shown(PopUpManager.PopUpType type) {
    return PopUpManager.Instance.GetPopUp(type).gameObject.activeSelf;
  }

  /// <summary>
  /// Names of the active rows in child order, skipping hidden rows.
  /// </summary>
  static string Rows(Transform container) {
    return string.Join(",", Enumerable.Range(0, container.childCount).Select(i => container.GetChild(i).GetComponent<TournamentLeaderboardItem>())
      .Where(row => row.gameObject.activeSelf).Select(row => row.nameText.text));
  }

  string TimeUntilEnd() {
    return popUp.timeUntilEndLabel.text + " " + popUp.timeUntilEndText.text;
  }

  static string Prize(TournamentPrizeItem item) {
    // Rank, trophies, gems, crystals and skill points of a prize row, joined with spaces.
    return string.Join(" ", item.rankText.text, item.trophyText.text, item.gemText.text, item.crystalText.text, item.skillPointText.text);
  }

  [Fact]
  public void JoinViewShowsTierAndPrizesCountsDownToTheJoinEndAndJoinOpensPrestige() {
    Start("2024-05-01T12:00:00Z", @", ""TournamentManager"": { ""Trophies"": 40 }");
    Show();
    Assert.Equal("Bronze League 40 tier_bronze", popUp.tierNameTexts[0].text + " " + popUp.trophiesTexts[0].text + " " + popUp.tierIcons[0].CurrentSprite.name);
    Assert.Equal(new[] { "#1 30 50 2 10", "#2-3 20 30 1 6", "#4-10 10 20 1 3" }, popUp.joinPrizeItems.Select(Prize));
    Assert.Equal("#11-50 5 10 0 1", Prize(popUp.prizeItems[3]));
    Assert.True(popUp.joinContainer.activeSelf && !popUp.leaderboardContainer.activeSelf && !popUp.prizeContainer.activeSelf);
    Run(1.5f);
    // Half a day before the join window closes, less the 1.5 s run, reads 11:59:59.
    Assert.Equal("11:59:59", popUp.timeLeftToJoinText.text);
    Assert.True(popUp.joinEndTimeLabelObject.activeSelf && popUp.joinButton.IsEnabled);
    Click(popUp.showPrizeListButton);
    Assert.True(popUp.prizeContainer.activeSelf);
    Click(popUp.prizeListBackButton);
    Assert.False(popUp.prizeContainer.activeSelf);
    Click(popUp.joinButton);
    Assert.False(popUp.gameObject.activeSelf);
    Assert.True(Shown(PopUpManager.PopUpType.TOURNAMENT_PRESTIGE));
  }

  [Fact]
  public void ClosedJoinCountsDownToTheStartAndWithoutConnectionTheErrorPopUpShowsOnce() {
    Start("2024-04-30T20:00:00Z");
    Show();
    Assert.False(popUp.joinButton.IsEnabled);
    Run(1.5f);
    // Four hours before the join window opens, less the 1.5 s run, reads 3:59:59.
    Assert.Equal("3:59:59", popUp.timeLeftToJoinText.text);
    Assert.True(popUp.joinStartTimeLabelObject.activeSelf && !popUp.joinEndTimeLabelObject.activeSelf);

    // Clears the scene so Start can build a second one in the same test.
    Engine.Reset();
    Application.internetReachability = NetworkReachability.NotReachable;
    try {
      Start("2024-05-01T12:00:00Z");
      Show();
      Run(1.7f);
      Assert.True(Shown(PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED));
      Assert.Equal("Connection error", popUp.timeLeftToJoinText.text);
      PopUpManager.Instance.HidePopUp(PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED);
      // Once hidden, the error pop-up stays hidden for three more seconds, so the error is shown
      // only once.
      Run(3);
      Assert.False(Shown(PopUpManager.PopUpType.TOURNAMENT_INTERNET_REQUIRED));
    } finally {
      Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
  }

  [Fact]
  public void LeaderboardUploadsFirstShowsTopRowsEllipsisAndNeighboursAndRefreshesEveryTwoMinutes() {
    // The saved 250 differs from the uploaded 900, so the pop-up uploads before it fetches the
    // ranking.
    Start(Running, InRoom, progress: 250);
    Show();
    Run(0.2f);
    Assert.Equal("Updating...", popUp.lastUpdatedText.text);
    Assert.Equal("- - - - -", Prize(popUp.currentRankingPrizeItem));
    Assert.False(popUp.claimRewardButton.IsEnabled);
    Assert.Equal("tournament_distance_3", MissionManager.Instance.TournamentMission.id);
    Run(2.5f);
    // The top three ranks, then ranks 8 to 12 around the player's new rank 10, with the ellipsis
    // between them at y -225.
    Assert.Equal("Ann,Bo,Cy,Hal,Ivy,Me,Jo,Kim", Rows(popUp.leaderboardItemContainer));
    Assert.Equal(-225, popUp.ellipsisObject.activeSelf ? popUp.ellipsisObject.transform.position.y : 0);
    // Rank 10 earns the 4 to 10 band, and the next band up is 2 to 3.
    Assert.Equal("#4-10 10 20 1 3", Prize(popUp.currentRankingPrizeItem));
    Assert.Equal("#2-3 20 30 1 6", Prize(popUp.nextRankingPrizeItem));
    Assert.Equal("Ends in 11:59:58", TimeUntilEnd());
    Assert.Equal("Last updated just now", popUp.lastUpdatedText.text);
    int updates = 0;
    TournamentManager.Instance.OnRankingUpdated += () => updates++;
    Run(90);
    Assert.Equal("Last updated 1 minutes ago", popUp.lastUpdatedText.text);
    Run(27);
    Assert.Equal(0, updates);
    Run(3);
    // The next refresh falls between 117 s and 120 s after the counter was attached at 2.7 s,
    // about two minutes after the ranking arrived.
    Assert.Equal(1, updates);

    popUp.HidePopUp();
    Show();
    // The mission counts from the 900 the server had when it was created.
    Assert.Equal(900f / 2000, popUp.missionProgressBar.Value);
  }

  [Fact]
  public void EndedTournamentShowsTheResultAndClaimGrantsEverythingThenPromotes() {
    Start(Ended, InRoomWithMission(1200));
    Show();
    Run(1.5f);
    Assert.True(popUp.resultContainer.activeSelf && !popUp.currentRankingContainer.activeSelf);
    // The player's rank 4 earns 10 trophies, 20 gems, 1 crystal and 3 skill points, shown with the
    // uploaded 900m.
    Assert.Equal("#4 10 20 1 3 900m", Prize(popUp.rewardPrizeItem) + " " + popUp.resultProgressText.text);
    Click(popUp.shareButton);
    Assert.Equal(new[] { "I finished #4 in the tournament with 900m!" }, Facebook.Shares);
    Click(popUp.claimRewardButton);
    PlayerSaveData player = SaveGameSystem.Instance.Data.Player;
    // Gems are 5 + 20 = 25. Skill points are 1 + 3 + 8 = 12, where 8 is the mission reward, paid
    // because 1200 passes the 1000 m target. Trophies are 90 + 10 = 100.
    Assert.Equal("25 12 1 100", string.Join(" ", player.Gems, player.SkillPoints, player.Crystals.Count, TournamentManager.Instance.PlayerTrophies));
    // The statistic counts only the collected 3 + 8 = 11.
    Assert.Equal(11, StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedSkillPointsCollected));
    Assert.Null(MissionManager.Instance.TournamentMission);
    Assert.False(TournamentManager.Instance.HasTournamentRoomId || popUp.gameObject.activeSelf);
    Assert.Equal("+20 gems, +11 skill points, +1 crystals, +10 trophies", UIManager.Instance.receivedRewardText.text);
    Run(1.9f);
    // Reaching 100 trophies promotes the tier, and the promotion pop-up opens between 1.9 s and
    // 2.1 s after the claim.
    Assert.False(Shown(PopUpManager.PopUpType.TOURNAMENT_TIER_PROMOTION));
    Run(0.2f);
    Assert.True(Shown(PopUpManager.PopUpType.TOURNAMENT_TIER_PROMOTION));
  }

  [Fact]
  public void QuittingSavesTheClaimAndEveryPartAndANewStartReadsThemBack() {
    Start(Ended, InRoom);
    string path = SaveGameSystem.FilePath;
    SaveGameData data = SaveGameSystem.Instance.Data;
    // Each save part gets a non-default value, so the reload can show that it survives.
    data.CoopManager.Lvl = 7;
    data.CoopManager.LastContribution = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
    data.DailyDungeon.BossHp = 1e12;
    data.AnalyticsManager.Unique = new List<string> { "Events:BFLY:Collected:00" };
    data.CustomCreatureManager.Parts = new List<CustomCreaturePartSaveData> { new CustomCreaturePartSaveData { Key = "claw", Lvl = 2 } };
    data.MonthlySkillManager.Memory = new[] { 4, 2 };
    data.BugManager.EventId = data.KingMountManager.EventId = data.MonthlyLevelSystem.EventId = "2024-05";
    data.NoticeManager.noticeList = new List<NoticeData> { new NoticeData() };
    Show();
    Run(20.5f);
    Click(popUp.claimRewardButton);
    Application.Quit();
    // Quitting has written the save, and its text is kept before the scene is cleared.
    string written = File.ReadAllText(path);

    Engine.Reset();
    // The new game uses the same folder, so it loads the file just written.
    Application.persistentDataPath = Path.GetDirectoryName(path);
    new GameObject("GameManager").AddComponent<GameManager>();
    Assert.NotSame(data, SaveGameSystem.Instance.Data);
    // The reloaded data serialises to exactly the written text, so every part round-trips.
    Assert.Equal(written, JsonConvert.SerializeObject(SaveGameSystem.Instance.Data, Formatting.Indented));
    Assert.Equal(20.5, StatisticsManager.Instance.GetStatistic(StatisticsManager.AllTimeStatisticsType.AccumulatedPlayTime), 2);
    // No mission was saved, so only the prize's 20 gems join the starting 5, and its 10 trophies
    // join the saved 90.
    Assert.Equal("25 100", SaveGameSystem.Instance.Data.Player.Gems + " " + TournamentManager.Instance.PlayerTrophies);
    Assert.False(TournamentManager.Instance.HasTournamentRoomId);
  }

  [Fact]
  public void LeavingClosesBothPopUpsThenTheTopRowsWaitForPlayersAndLeaveIsDisabled() {
    Start(Running, InRoom);
    Show();
    Run(1.5f);
    Click(popUp.leaveButton);
    var confirm = (TournamentLeaveConfirmPopUp)PopUpManager.Instance.GetPopUp(PopUpManager.PopUpType.TOURNAMENT_LEAVE_CONFIRM);
    Assert.True(confirm.gameObject.activeSelf && popUp.gameObject.activeSelf);
    Click(confirm.yesButton);
    Assert.False(confirm.gameObject.activeSelf || popUp.gameObject.activeSelf);
    Assert.Equal(TournamentManager.PlayerStatus.Left, TournamentManager.Instance.CurrentPlayerStatus);
    Show();
    Assert.False(popUp.leaveButton.IsEnabled);
    Run(2.5f);
    // With 900 uploaded the player stays fourth, so nine rows from the top are shown, with no
    // ellipsis.
    Assert.Equal("Ann,Bo,Cy,Me,Di,Ed,Fay,Gus,Hal", Rows(popUp.leaderboardItemContainer));
    Assert.False(popUp.ellipsisObject.activeSelf);
    // After leaving, the label counts to the tournament end, 36 hours after Running, less the 4 s
    // run.
    Assert.Equal("Waiting for players 35:59:56", TimeUntilEnd());
  }

  [Fact]
  public void OldClaimPopUpShowsTheResultAndClaimsWithoutTrophies() {
    Start(Ended, InRoom);
    var old = Engine.Build<TournamentClaimOldPopUp>("old");
    old.leaderboardItemPrefab = popUp.leaderboardItemPrefab;
    old.ShowPopUpWithEffect();
    Run(1.5f);
    Assert.Equal(11, Rows(old.leaderboardItemContainer).Split(',').Length);
    // The old pop-up shows no trophies, and claiming keeps them at 90, with only the prize's 3
    // skill points in the reward text.
    Assert.Equal("#4 - 20 1 3 900m", Prize(old.rewardPrizeItem) + " " + old.resultProgressText.text);
    Click(old.claimRewardButton);
    Assert.Equal(25, SaveGameSystem.Instance.Data.Player.Gems);
    Assert.Equal(90, TournamentManager.Instance.PlayerTrophies);
    Assert.False(TournamentManager.Instance.HasTournamentRoomId || old.gameObject.activeSelf);
    Assert.Equal("+20 gems, +3 skill points, +1 crystals", UIManager.Instance.receivedRewardText.text);
  }

  [Fact]
  public void WhileTheRankingLacksThePlayerNeitherPopUpClaimsOrShares() {
    Start(Ended, InRoom);
    ((JArray)GameServer.Data["tournament"]["rooms"]["r1"]["players"]).RemoveAt(3);
    var old = Engine.Build<TournamentClaimOldPopUp>("old");
    old.leaderboardItemPrefab = popUp.leaderboardItemPrefab;
    old.ShowPopUpWithEffect();
    Show();
    Run(1.5f);
    Assert.True(old.resultContainer.activeSelf && popUp.resultContainer.activeSelf);
    Assert.False(old.claimRewardButton.IsEnabled || popUp.claimRewardButton.IsEnabled);
    Click(old.shareButton);
    Click(popUp.shareButton);
    Assert.Empty(Facebook.Shares);
    Assert.Equal(5, SaveGameSystem.Instance.Data.Player.Gems);
  }

  [Fact]
  public void MissionPopUpShowsTheMissionsDescriptionProgressAndReward() {
    Start(Running, InRoomWithMission(900));
    var mission = Engine.Build<TournamentMissionPopUp>("mission");
    mission.ShowPopUpWithEffect();
    // 900 of the 1000 m target gives 0.9, and the reward is the same 8 that the claim test adds.
    Assert.Equal(0.9f, mission.missionProgressBar.Value);
    Assert.Equal("Run 1000 m in the tournament|900 / 1000|8",
      string.Join("|", mission.missionDescriptionText.text, mission.missionProgressText.text, mission.missionRewardAmountText.text));
  }
}
