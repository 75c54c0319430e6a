/// <summary>
/// Gives the player the rewards of missions.
/// </summary>
public class RewardManager : MonoSingleton<RewardManager> {
  /// <summary>
  /// Gives the reward and returns what was given. Crystals (a crystal set is crystals of its kind,
  /// fortune gems are crystals of any kind) go through the crystal manager, so they are among its
  /// newly acquired ones. Instant chests and Dynamic rewards are not given here: they are returned
  /// for their pop-ups.
  /// </summary>
  public RewardData GiveReward(RewardItemData reward) {
    int amount = reward.GetRewardAmount();
    SaveGameData save = SaveGameSystem.Instance.Data;
    switch (reward.type) {
      case RewardItemData.RewardType.Gem:
        PlayerSystem.Instance.AddGems(amount);
        break;
      case RewardItemData.RewardType.SkillPoint:
        MonoSingleton<SkillManager>.Instance.AddSkillPoints(amount);
        break;
      case RewardItemData.RewardType.Crystal:
      case RewardItemData.RewardType.FortuneGem:
        AcquireCrystals(amount, null);
        break;
      case RewardItemData.RewardType.AmethystCrystalSet:
        AcquireCrystals(amount, CrystalData.Kind.Amethyst);
        break;
      case RewardItemData.RewardType.EmeraldCrystalSet:
        AcquireCrystals(amount, CrystalData.Kind.Emerald);
        break;
      case RewardItemData.RewardType.GarnetCrystalSet:
        AcquireCrystals(amount, CrystalData.Kind.Garnet);
        break;
      case RewardItemData.RewardType.Chest:
        save.CoopManager.Chest += amount;
        break;
      case RewardItemData.RewardType.EventChest:
        save.CoopManager.EventChest += amount;
        break;
    }
    return new RewardData { type = reward.type, amount = amount };
  }

  /// <summary>
  /// The reward as a player reads it, as "50 Gems".
  /// </summary>
  public static string GetRewardText(RewardItemData reward) {
    return string.Format(Language.Get("ui_reward_" + reward.type.ToString().ToLower()), reward.GetRewardAmount());
  }

  /// <summary>
  /// Acquires amount new crystals, each of kind, or of a random kind when kind is null.
  /// </summary>
  static void AcquireCrystals(int amount, CrystalData.Kind? kind) {
    CrystalManager crystals = MonoSingleton<CrystalManager>.Instance;
    for (int i = 0; i < amount; i++) {
      CrystalData crystal = crystals.GetRandomNewCrystal();
      if (kind.HasValue) {
        crystal.kind = kind.Value;
      }
      crystals.AcquireCrystal(crystal);
    }
  }
}
