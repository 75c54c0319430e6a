/// <summary>
/// Keeps the monster the player is fighting.
/// </summary>
public class MonsterSystem : MonoSingleton<MonsterSystem> {
  /// <summary>
  /// The monster on screen now.
  /// </summary>
  public Monster ActiveMonster { get; set; }
}
