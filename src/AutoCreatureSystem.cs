/// <summary>
/// The queens (auto creatures) and their levels, as saved.
/// </summary>
public class AutoCreatureSystem : MonoSingleton<AutoCreatureSystem> {
  /// <summary>
  /// The levels of all queens added up.
  /// </summary>
  public int GetTotalLevels() {
    int total = 0;
    foreach (int level in SaveGameSystem.Instance.Data.AutoCreatureLevels) {
      total += level;
    }
    return total;
  }
}
