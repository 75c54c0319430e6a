/// <summary>
/// What a reward gave, for the effect or pop-up that shows it.
/// </summary>
public class RewardData {
  public RewardItemData.RewardType type;
  public int amount;
}
