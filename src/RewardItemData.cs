/// <summary>
/// A reward of a mission: what it gives and how much.
/// </summary>
public class RewardItemData {
  public enum RewardType {
    Gem,
    SkillPoint,
    Crystal,
    AmethystCrystalSet,
    EmeraldCrystalSet,
    GarnetCrystalSet,
    FortuneGem,
    Chest,
    EventChest,
    EventInstantChest,
    Dynamic,
    SeasonSkin
  }

  public RewardType type;
  public int amount;

  public int GetRewardAmount() {
    return amount;
  }
}
