using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Services;
using UnityEngine;

/// <summary>
/// The player's tournament: the joined room and its ranking on the server, the tournament's times,
/// the trophies and tier with their prizes. Times are server UTC; DateTime.MaxValue means unknown.
/// </summary>
public class TournamentManager : MonoSingleton<TournamentManager> {
  public enum ServerResult {
    SUCCESS,
    FAILED,
    NO_INTERNET,
    UPLOAD_IN_PROGRESS
  }

  public enum PlayerStatus {
    Joined,
    Left
  }

  /// <summary>
  /// A player's place in the room.
  /// </summary>
  public class TournamentRankingData {
    public int rank;
    public string name;
    public int progress;
  }

  /// <summary>
  /// Players listed before and after the player in AdjacentRankingList.
  /// </summary>
  const int ADJACENT_RANKS = 2;

  public event Action OnRankingUpdated;

  TournamentTierSettings[] tierSettings;

  /// <summary>
  /// The room's players by rank, rank 1 first; PlayerCurrentRankingIndex is the player's entry.
  /// </summary>
  public List<TournamentRankingData> RankingsList { get; private set; } = new List<TournamentRankingData>();

  /// <summary>
  /// The player's entry with the ones just above and below it.
  /// </summary>
  public List<TournamentRankingData> AdjacentRankingList { get; private set; } = new List<TournamentRankingData>();
  public int PlayerCurrentRankingIndex { get; private set; } = -1;
  public DateTime? LastRankingUpdateTime { get; private set; }

  public DateTime TournamentJoinStartTime { get; private set; } = DateTime.MaxValue;
  public DateTime TournamentJoinEndTime { get; private set; } = DateTime.MaxValue;
  public DateTime TournamentPlayerEndTime { get; private set; } = DateTime.MaxValue;
  public DateTime TournamentEndTime { get; private set; } = DateTime.MaxValue;

  public bool IsRetrieveInProgress { get; private set; }
  public bool IsUploadInProgress { get; private set; }

  TournamentManagerSaveData SaveData {
    get { return SaveGameSystem.Instance.Data.TournamentManager; }
  }

  TournamentTierSettings[] TierSettings {
    get { return tierSettings ?? (tierSettings = JsonResources.Load<TournamentTierSettings[]>("TournamentTierSettings")); }
  }

  static DateTime Now {
    get { return TimeManager.Instance.ServerUtcTime; }
  }

  public string TournamentRoomId {
    get { return SaveData.RoomId; }
  }

  public bool HasTournamentRoomId {
    get { return !string.IsNullOrEmpty(SaveData.RoomId); }
  }

  public DateTime TournamentDate {
    get { return SaveData.Date; }
  }

  public PlayerStatus CurrentPlayerStatus {
    get { return SaveData.Status; }
  }

  public int PlayerTrophies {
    get { return SaveData.Trophies; }
  }

  public int PlayerTier {
    get { return GetCurrentTierSettings().tier; }
  }

  /// <summary>
  /// The last prize band's cap: the room size of the formula settings.
  /// </summary>
  public int defaultMaxPlayersPerRoom {
    get { return FormulaSettings.Instance.tournamentVars.defaultMaxPlayersPerRoom; }
  }

  public bool HasValueForTournamentPlayerEndTime {
    get { return TournamentPlayerEndTime != DateTime.MaxValue; }
  }

  public bool HasValueForTournamentEndTime {
    get { return TournamentEndTime != DateTime.MaxValue; }
  }

  /// <summary>
  /// True from the join start until the join end.
  /// </summary>
  public bool IsTournamentAvailableForJoin {
    get { return Now >= TournamentJoinStartTime && Now < TournamentJoinEndTime; }
  }

  public bool HasPlayerTournamentEnded {
    get { return Now >= TournamentPlayerEndTime; }
  }

  public bool HasTournamentEnded {
    get { return Now >= TournamentEndTime; }
  }

  /// <summary>
  /// True while the player is in the room's run with progress the server does not have yet.
  /// </summary>
  public bool HasPendingUploadProgress {
    get { return HasTournamentRoomId && SaveData.Status != PlayerStatus.Left && PlayerSystem.Instance.Progress != SaveData.UploadedProgress; }
  }

  public bool IsConnectionReachable {
    get { return NetworkUtils.IsConnectionReachable(); }
  }

  /// <summary>
  /// The tier the player's trophies reach.
  /// </summary>
  public TournamentTierSettings GetCurrentTierSettings() {
    return TierSettings.Last(settings => settings.requiredTrophies <= SaveData.Trophies);
  }

  /// <summary>
  /// The tier a player starts in.
  /// </summary>
  public TournamentTierSettings GetDefaultTierSettings() {
    return TierSettings[0];
  }

  /// <summary>
  /// The prize band of rank in that tier: the band before the first one whose lower bound is above
  /// rank, else the last band.
  /// </summary>
  public TournamentPrizeSettings GetPrizeSetting(int tier, int rank) {
    TournamentPrizeSettings[] prizes = TierSettings.First(settings => settings.tier == tier).prizes;
    int index = prizes.Length - 1;
    for (int i = 1; i < prizes.Length; i++) {
      if (rank < prizes[i].rankLowerBound) {
        index = i - 1;
        break;
      }
    }
    return prizes[index];
  }

  /// <summary>
  /// Adds the trophies; true when they reach a better tier.
  /// </summary>
  public bool AddTrophy(int amount) {
    TournamentTierSettings tier = GetCurrentTierSettings();
    SaveData.Trophies += amount;
    return GetCurrentTierSettings() != tier;
  }

  /// <summary>
  /// The player stops playing the tournament and waits for its end.
  /// </summary>
  public void LeaveTournament() {
    SaveData.Status = PlayerStatus.Left;
  }

  /// <summary>
  /// Leaves the finished room and forgets its ranking and times, so the next tournament can be joined.
  /// </summary>
  public void ResetTournament() {
    SaveData.RoomId = null;
    SaveData.Status = PlayerStatus.Joined;
    SaveData.UploadedProgress = 0;
    RankingsList = new List<TournamentRankingData>();
    AdjacentRankingList = new List<TournamentRankingData>();
    PlayerCurrentRankingIndex = -1;
    LastRankingUpdateTime = null;
    TournamentJoinStartTime = TournamentJoinEndTime = TournamentPlayerEndTime = TournamentEndTime = DateTime.MaxValue;
  }

  /// <summary>
  /// Asks the server for the join start and end and the tournament's end.
  /// </summary>
  public void CheckTimeLeftToJoinTournament(Action<ServerResult> onComplete) {
    StartCoroutine(CheckTimes(TournamentServer.GetTournament(), onComplete));
  }

  IEnumerator CheckTimes(ServerCall<TournamentTimes> call, Action<ServerResult> onComplete) {
    yield return new WaitUntil(() => call.isDone);
    if (call.status == ServerStatus.Ok) {
      TournamentJoinStartTime = call.answer.joinStart;
      TournamentJoinEndTime = call.answer.joinEnd;
      TournamentEndTime = call.answer.end;
    }
    onComplete(Result(call.status));
  }

  /// <summary>
  /// Uploads the player's progress to the room, unless an upload is running (UPLOAD_IN_PROGRESS).
  /// </summary>
  public void RetryUpdateTournamentRoomPlayer(string roomId, string playerName, int prestigeCount, Action<ServerResult> onComplete) {
    if (IsUploadInProgress) {
      onComplete(ServerResult.UPLOAD_IN_PROGRESS);
      return;
    }
    IsUploadInProgress = true;
    int progress = PlayerSystem.Instance.Progress;
    StartCoroutine(Upload(TournamentServer.UploadProgress(roomId, playerName, prestigeCount, progress), progress, onComplete));
  }

  IEnumerator Upload(ServerCall<bool> call, int progress, Action<ServerResult> onComplete) {
    yield return new WaitUntil(() => call.isDone);
    IsUploadInProgress = false;
    if (call.status == ServerStatus.Ok) {
      SaveData.UploadedProgress = progress;
      // The tournament mission counts the distance of the player's tournament run.
      MissionManager.Mission mission = MissionManager.Instance.TournamentMission;
      if (mission != null) {
        mission.CurrentProgress = Math.Max(mission.CurrentProgress, progress);
      }
    }
    onComplete(Result(call.status));
  }

  /// <summary>
  /// Calls onUploadDone once no upload is running.
  /// </summary>
  public void WaitForUploadInProgress(Action onUploadDone) {
    StartCoroutine(WaitForUpload(onUploadDone));
  }

  IEnumerator WaitForUpload(Action onUploadDone) {
    yield return new WaitUntil(() => !IsUploadInProgress);
    onUploadDone();
  }

  /// <summary>
  /// Fetches the room's ranking and the players' and tournament's end; on success fills the lists,
  /// stamps LastRankingUpdateTime and raises OnRankingUpdated.
  /// </summary>
  public void RetrieveTournamentRoomPlayersRanking(string roomId, Action<ServerResult> onComplete = null) {
    IsRetrieveInProgress = true;
    StartCoroutine(Retrieve(TournamentServer.GetRoom(roomId), onComplete));
  }

  IEnumerator Retrieve(ServerCall<TournamentRoom> call, Action<ServerResult> onComplete) {
    yield return new WaitUntil(() => call.isDone);
    IsRetrieveInProgress = false;
    if (call.status == ServerStatus.Ok) {
      TournamentPlayerEndTime = call.answer.playerEnd;
      TournamentEndTime = call.answer.end;
      RankingsList = call.answer.players.Select(p => new TournamentRankingData { rank = p.rank, name = p.name, progress = p.progress }).ToList();
      PlayerCurrentRankingIndex = RankingsList.FindIndex(r => r.name == PlayerSystem.Instance.Name);
      int first = Math.Max(0, PlayerCurrentRankingIndex - ADJACENT_RANKS);
      int end = PlayerCurrentRankingIndex < 0 ? 0 : Math.Min(RankingsList.Count, PlayerCurrentRankingIndex + ADJACENT_RANKS + 1);
      AdjacentRankingList = RankingsList.GetRange(first, end - first);
      LastRankingUpdateTime = Now;
      if (OnRankingUpdated != null) {
        OnRankingUpdated();
      }
    }
    if (onComplete != null) {
      onComplete(Result(call.status));
    }
  }

  static ServerResult Result(ServerStatus status) {
    return status == ServerStatus.Ok ? ServerResult.SUCCESS : status == ServerStatus.NoInternet ? ServerResult.NO_INTERNET : ServerResult.FAILED;
  }
}
