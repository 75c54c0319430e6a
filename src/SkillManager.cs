/// <summary>
/// The player's skill points.
/// </summary>
public class SkillManager : MonoSingleton<SkillManager> {
  public void AddSkillPoints(int amount) {
    SaveGameSystem.Instance.Data.Player.SkillPoints += amount;
  }
}
