/// <summary>
/// The evolutions of each creature slot, as saved.
/// </summary>
public class EvolutionManager : MonoSingleton<EvolutionManager> {
  /// <summary>
  /// How many evolutions of slot are collected.
  /// </summary>
  public int GetSlotEvolutionCount(int slot) {
    int count = 0;
    foreach (bool collected in SaveGameSystem.Instance.Data.Evolutions[slot]) {
      if (collected) {
        count++;
      }
    }
    return count;
  }

  /// <summary>
  /// How many evolutions slot has.
  /// </summary>
  public int GetSlotTotalEvolutionCount(int slot) {
    return SaveGameSystem.Instance.Data.Evolutions[slot].Length;
  }
}
