/// <summary>
/// A tournament mission's settings: its description (a format string whose {0} takes
/// "current / target") and its icon sprite.
/// </summary>
public class TournamentMissionData : MissionData {
  public LanguageKey descriptionKey;
  public string icon;
}
