using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The player's missions, kept in the save; their settings come from Resources.
/// </summary>
public class MissionManager : MonoSingleton<MissionManager> {
  TournamentMissionData[] tournamentMissions;
  Dictionary<string, MissionData> fairyEventMissions;

  MissionManagerSaveData SaveData {
    get { return SaveGameSystem.Instance.Data.MissionManager; }
  }

  TournamentMissionData[] TournamentMissions {
    get { return tournamentMissions ?? (tournamentMissions = JsonResources.Load<TournamentMissionData[]>("TournamentMissionData")); }
  }

  /// <summary>
  /// The mission of the joined tournament, or null.
  /// </summary>
  public Mission TournamentMission {
    get {
      Mission mission = SaveData.TournamentMission;
      return mission == null ? null : WithData(mission, TournamentMissions.First(data => data.id == mission.id));
    }
  }

  /// <summary>
  /// Starts the mission of the tournament of that date: each date picks one of the settings' missions.
  /// It counts the tournament's distance from the progress the server already has.
  /// </summary>
  public void CreateTournamentMission(DateTime tournamentDate) {
    SaveData.TournamentMission = new Mission(TournamentMissions[tournamentDate.DayOfYear % TournamentMissions.Length]) {
      CurrentProgress = SaveGameSystem.Instance.Data.TournamentManager.UploadedProgress
    };
  }

  public void RemoveTournamentMission() {
    SaveData.TournamentMission = null;
  }

  /// <summary>
  /// The butterfly event's ladder: its targets and rewards from Resources/FairyEventMissionData.json,
  /// its progress and claims from the save (a new mission when the save has none).
  /// </summary>
  public Mission FairyEventMission {
    get { return SaveData.FairyEventMission = WithData(SaveData.FairyEventMission, FairyEventMissionData("FairyEventMission")); }
  }

  /// <summary>
  /// The butterfly event's endless rounds, which follow the ladder once it is complete.
  /// </summary>
  public Mission FairyEventEndlessMission {
    get { return SaveData.FairyEventEndlessMission = WithData(SaveData.FairyEventEndlessMission, FairyEventMissionData("FairyEventEndlessMission")); }
  }

  MissionData FairyEventMissionData(string name) {
    if (fairyEventMissions == null) {
      fairyEventMissions = JsonResources.Load<Dictionary<string, MissionData>>("FairyEventMissionData");
    }
    return fairyEventMissions[name];
  }

  /// <summary>
  /// The saved mission over its settings, a new one when none is saved; saved claims missing or of
  /// another length are fitted to the targets.
  /// </summary>
  static Mission WithData(Mission mission, MissionData data) {
    if (mission == null) {
      return new Mission(data);
    }
    mission.Data = data;
    if (mission.RewardsClaimed == null || mission.RewardsClaimed.Length != data.targets.Length) {
      Array.Resize(ref mission.RewardsClaimed, data.targets.Length);
    }
    return mission;
  }

  /// <summary>
  /// A mission: its progress and which of its rewards are claimed (saved), over its settings (Data).
  /// Each target of Data has its reward; a round is a claimed target.
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class Mission {
    [JsonProperty] public string id;
    [JsonProperty] public long CurrentProgress;
    [JsonProperty] public bool[] RewardsClaimed;

    public MissionData Data;

    public Mission() {
    }

    public Mission(MissionData data) {
      id = data.id;
      Data = data;
      RewardsClaimed = new bool[data.targets.Length];
    }

    public RewardItemData[] Rewards {
      get { return Data.rewards; }
    }

    /// <summary>
    /// The claimed rounds, kept below the number of targets and of rewards.
    /// </summary>
    public int CompletedRounds {
      get { return Math.Min(RewardsClaimed.Count(claimed => claimed), Math.Min(Data.targets.Length, Data.rewards.Length) - 1); }
    }

    /// <summary>
    /// The target of the current round.
    /// </summary>
    public long Target {
      get { return (long)Data.targets[CompletedRounds]; }
    }

    public float ProgressRatio {
      get { return Math.Min(1f, (float)CurrentProgress / Target); }
    }

    public bool IsTargetComplete {
      get { return CurrentProgress >= Target; }
    }

    /// <summary>
    /// True once every reward is claimed.
    /// </summary>
    public bool IsMissionComplete {
      get { return RewardsClaimed.All(claimed => claimed); }
    }

    /// <summary>
    /// The rewards whose target is reached but which are not claimed yet.
    /// </summary>
    public int RewardsLeftCount {
      get { return Enumerable.Range(0, RewardsClaimed.Length).Count(i => !RewardsClaimed[i] && CurrentProgress >= Data.targets[i]); }
    }

    /// <summary>
    /// Records the reward of that target as claimed.
    /// </summary>
    public void Complete(int rewardIndex) {
      RewardsClaimed[rewardIndex] = true;
    }

    /// <summary>
    /// Completes the mission as a whole: every reward counts as claimed.
    /// </summary>
    public void Complete() {
      for (int i = 0; i < RewardsClaimed.Length; i++) {
        RewardsClaimed[i] = true;
      }
    }
  }
}
