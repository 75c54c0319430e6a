/// <summary>
/// A tournament mission's settings: its description (a format string whose {0} takes
/// "current / target", or the target alone where the progress has a text of its own) and its icon
/// sprite.
/// </summary>
public class TournamentMissionData : MissionData {
  public LanguageKey descriptionKey;
  public string icon;
}
