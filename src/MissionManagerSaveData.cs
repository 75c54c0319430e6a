/// <summary>
/// Saved missions: progress and claimed rewards.
/// </summary>
public class MissionManagerSaveData {

  /// <summary>
  /// Null while no tournament mission runs.
  /// </summary>
  public MissionManager.Mission TournamentMission;

}
