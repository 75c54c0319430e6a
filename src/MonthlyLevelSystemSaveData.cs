/// <summary>
/// Saved level system EXP data
/// </summary>
public class MonthlyLevelSystemSaveData {

  /// <summary>
  /// For Monthly Event to check valid
  /// </summary>
  public string EventId;

  /// <summary>
  /// Current level and experience in the monthly event.
  /// </summary>
  public int Level;

  public int Exp;

  /// <summary>
  /// Separate from Level, so the UI can tell whether a new level was reached.
  /// </summary>
  public int newLevel;

}
