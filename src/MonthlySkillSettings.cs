/// <summary>
/// The kinds of monthly skills.
/// </summary>
public class MonthlySkillSettings {
  /// <summary>
  /// The colour a skill is shown with.
  /// </summary>
  public enum ColorType {
    Purple,
    Green,
    Red,
    Gold,
    Blue,
    Legendary
  }

  public enum SkillType {
    Normal,
    /// <summary>
    /// A skill with levels, each level adding to its stats.
    /// </summary>
    Memory
  }
}
