using System;
using UnityEngine;

/// <summary>
/// A row of the butterfly event's ladder: its target, its reward and its claim button. The claim
/// button takes clicks only while the reward is available; the pop-up checks the progress too.
/// </summary>
public class EventMissionItem : MonoBehaviour {
  public event Action<EventMissionItem> OnClaimButtonClicked;

  public tk2dTextMesh targetText;
  public tk2dTextMesh rewardText;
  public SpriteButton claimButton;
  public tk2dTextMesh claimText;

  BasicMiniPopupController miniPopupController;
  bool isAvailable;

  /// <summary>
  /// The index of the row's target and reward in the mission.
  /// </summary>
  public int RewardIndex { get; private set; }

  public void Init(RewardItemData reward, int target, int rewardIndex) {
    claimButton.OnClick += ClaimButtonClickHandler;
    SetData(reward, target, rewardIndex);
  }

  /// <summary>
  /// The screen's mini pop-ups close when the claim button is clicked.
  /// </summary>
  public void SetMinipopup(BasicMiniPopupController controller) {
    miniPopupController = controller;
  }

  public void SetStateNotAvailable() {
    SetState(false, "ui_text_locked");
  }

  public void SetStateAvailable() {
    SetState(true, "ui_text_claim");
  }

  public void SetStateClaimed() {
    SetState(false, "ui_text_claimed");
  }

  protected void SetData(RewardItemData reward, int target, int rewardIndex) {
    RewardIndex = rewardIndex;
    targetText.SetText(target.ToString());
    rewardText.SetText(RewardManager.GetRewardText(reward));
  }

  void SetState(bool available, string claimTextKey) {
    isAvailable = available;
    claimText.SetLanguageText(claimTextKey, "Game");
  }

  void ClaimButtonClickHandler() {
    miniPopupController.CloseAllPopup();
    if (isAvailable && OnClaimButtonClicked != null) {
      OnClaimButtonClicked(this);
    }
  }
}
