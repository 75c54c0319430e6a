using System;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// The player's missions, kept in the save; their settings come from Resources.
/// </summary>
public class MissionManager : MonoSingleton<MissionManager> {
  TournamentMissionData[] tournamentMissions;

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
      if (mission != null && mission.Data == null) {
        mission.Data = TournamentMissions.First(data => data.id == mission.id);
      }
      return mission;
    }
  }

  /// <summary>
  /// Starts the mission of the tournament of that date: each date picks one of the settings' missions.
  /// </summary>
  public void CreateTournamentMission(DateTime tournamentDate) {
    SaveData.TournamentMission = new Mission(TournamentMissions[tournamentDate.DayOfYear % TournamentMissions.Length]);
  }

  public void RemoveTournamentMission() {
    SaveData.TournamentMission = null;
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
    /// The claimed rounds, kept below the number of targets.
    /// </summary>
    public int CompletedRounds {
      get { return Math.Min(RewardsClaimed.Count(claimed => claimed), Data.targets.Length - 1); }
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
