/// <summary>
/// A Dynamic reward: the player picks one of its choices.
/// </summary>
public class SelectableRewardItemData : RewardItemData {
  public RewardItemData[] choices;
}
