/// <summary>
/// Saved missions: progress and claimed rewards.
/// </summary>
public class MissionManagerSaveData {

  /// <summary>
  /// Null while no tournament mission runs.
  /// </summary>
  public MissionManager.Mission TournamentMission;

  /// <summary>
  /// The butterfly event's ladder and endless rounds; null until first asked for.
  /// </summary>
  public MissionManager.Mission FairyEventMission;
  public MissionManager.Mission FairyEventEndlessMission;

}
