/// <summary>
/// The game's formula values, read from Resources/FormulaSettings.json.
/// </summary>
public class FormulaSettings {
  static FormulaSettings instance;

  public static FormulaSettings Instance {
    get { return instance ?? (instance = JsonResources.Load<FormulaSettings>("FormulaSettings")); }
  }

  public TournamentVariables tournamentVars;
  public GameVariables gameVars;

  public class TournamentVariables {
    /// <summary>
    /// The most players a tournament room holds; the last prize band runs up to it.
    /// </summary>
    public int defaultMaxPlayersPerRoom;
  }

  public class GameVariables {
    /// <summary>
    /// The distance progress that unlocks coop.
    /// </summary>
    public int coopUnlockProgressRequirement;
  }
}
