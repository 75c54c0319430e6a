/// <summary>
/// The single item of the butterfly event's endless rounds: the current round as a row, the next
/// round's target, and how many reached rewards are left to claim.
/// </summary>
public class EventMissionEndlessItem : EventMissionItem {
  public tk2dTextMesh nextTargetText;
  public tk2dTextMesh alertText;

  /// <summary>
  /// Shows another round in the same item.
  /// </summary>
  public void UpdateData(RewardItemData reward, int target, int rewardIndex) {
    SetData(reward, target, rewardIndex);
  }

  public void InitEndlessPart(int nextTarget) {
    nextTargetText.SetLanguageFormatText("ui_textformat_nexttarget", "Game", nextTarget);
  }

  /// <summary>
  /// The alert shows the count of rewards left to claim, and hides when there is none.
  /// </summary>
  public void UpdateAlertText(int rewardsLeftCount) {
    alertText.gameObject.SetActive(rewardsLeftCount > 0);
    alertText.SetText(rewardsLeftCount.ToString());
  }
}
