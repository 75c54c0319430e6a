using System;
using System.Collections.Generic;

/// <summary>
/// The monthly skills the player wins.
/// </summary>
public class MonthlySkillManager : MonoSingleton<MonthlySkillManager> {
  /// <summary>
  /// A monthly skill: its icon, colour and kind, and its texts (keys of the localisation sheet).
  /// </summary>
  [Serializable]
  public class MonthlySkill {
    public tk2dSpriteData Icon;
    public MonthlySkillSettings.ColorType ColorType;
    public MonthlySkillSettings.SkillType SkillType;
    public string nameKey;
    public string descriptionKey;

    public string Name {
      get { return Language.Get(nameKey); }
    }

    public string Description {
      get { return Language.Get(descriptionKey); }
    }
  }

  /// <summary>
  /// A skill with levels: each level adds every stat's amount again.
  /// </summary>
  [Serializable]
  public class MonthlyMultiLevelSkill : MonthlySkill {
    public List<Stat> SkillStats = new List<Stat>();
    public int Level = 1;

    /// <summary>
    /// Each stat's total at the current level.
    /// </summary>
    public float[] GetLevelStatAmounts() {
      return SkillStats.ConvertAll(stat => (float)stat.amount * Level).ToArray();
    }
  }
}
