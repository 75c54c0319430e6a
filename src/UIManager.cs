using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// The game's screen: the back button and the effects shown over the screen.
/// </summary>
public class UIManager : MonoSingleton<UIManager> {
  public tk2dTextMesh receivedRewardText;
  public RewardConfirmPopUp eventInstantChestPopUp;
  public RewardConfirmPopUp dynamicRewardPopUp;
  public GameObject butterflyEventButton;
  int receivedTextsShown;

  /// <summary>
  /// False while an effect blocks the back button.
  /// </summary>
  public bool IsBackButtonEnabled { get; set; } = true;

  /// <summary>
  /// Shows what was received falling into place at position; a second later it hides and onComplete
  /// is called. The text counts the gems; gemIconCount is not used.
  /// </summary>
  public void ShowReceiveRewardGravityEffect(int gemAmount, int gemIconCount, List<CrystalData> crystalDataList, int skillPointAmount,
    int trophyAmount, int chestAmount, Action onComplete, Vector3 position, int eventChestAmount = 0) {
    ShowReceivedText(GetReceivedText(gemAmount, skillPointAmount, crystalDataList == null ? 0 : crystalDataList.Count,
      trophyAmount, chestAmount, eventChestAmount), position + new Vector3(0f, 200f, 0f), position.y, 1f, onComplete);
  }

  /// <summary>
  /// Shows the gems, crystals, skill points and trophies of a tournament prize for two seconds, then
  /// calls onComplete. The text counts the gems; gemIconCount is not used.
  /// </summary>
  public void ShowReceiveTournamentRewardEffect(int gemAmount, int gemIconCount, List<CrystalData> crystalDataList, int skillPointAmount,
    int trophyAmount, Action onComplete = null) {
    ShowReceivedText(GetReceivedText(gemAmount, skillPointAmount, crystalDataList.Count, trophyAmount, 0, 0), Vector3.zero, 0f, 1.5f, onComplete);
  }

  /// <summary>
  /// Shows text from start, falling to endY in 0.5 s; holdTime later it hides, unless a newer text
  /// has replaced it, and onComplete is called.
  /// </summary>
  void ShowReceivedText(string text, Vector3 start, float endY, float holdTime, Action onComplete) {
    int shown = ++receivedTextsShown;
    receivedRewardText.SetText(text);
    receivedRewardText.transform.localPosition = start;
    receivedRewardText.gameObject.SetActive(true);
    DOTween.Sequence()
      .Append(receivedRewardText.transform.DOLocalMoveY(endY, 0.5f).SetEase(Ease.InQuad))
      .AppendInterval(holdTime)
      .AppendCallback(() => {
        if (shown == receivedTextsShown) {
          receivedRewardText.gameObject.SetActive(false);
        }
        if (onComplete != null) {
          onComplete();
        }
      });
  }

  /// <summary>
  /// Asks the player to open the event's instant chests; the confirmation calls onComplete with
  /// rewardIndex.
  /// </summary>
  public void ShowEventInstantChestPopup(int amount, Action<int> onComplete, int rewardIndex) {
    eventInstantChestPopUp.Show(string.Format(Language.Get("ui_textformat_eventinstantchest"), amount),
      new[] { Language.Get("ui_text_open") }, option => onComplete(rewardIndex));
  }

  /// <summary>
  /// Lets the player pick one of the reward's choices: the choice is given, then onComplete is
  /// called with rewardIndex.
  /// </summary>
  public void ShowDynamicRewardPopup(SelectableRewardItemData reward, Action<int> onComplete, int rewardIndex) {
    dynamicRewardPopUp.Show(Language.Get("ui_text_pickreward"), reward.choices.Select(RewardManager.GetRewardText).ToArray(), option => {
      MonoSingleton<RewardManager>.Instance.GiveReward(reward.choices[option]);
      onComplete(rewardIndex);
    });
  }

  /// <summary>
  /// Shows or hides the butterfly event's button on the main screen.
  /// </summary>
  public void HideButterflyEventButton(bool isShown) {
    butterflyEventButton.SetActive(isShown);
  }

  /// <summary>
  /// The amounts received, as "+50 gems, +2 crystals"; amounts of zero are left out.
  /// </summary>
  public static string GetReceivedText(int gems, int skillPoints, int crystals, int trophies, int chests, int eventChests) {
    int[] amounts = { gems, skillPoints, crystals, trophies, chests, eventChests };
    string[] keys = { "gems", "skillpoints", "crystals", "trophies", "chests", "eventchests" };
    return string.Join(", ", Enumerable.Range(0, amounts.Length).Where(i => amounts[i] != 0)
      .Select(i => string.Format(Language.Get("ui_textformat_received_" + keys[i]), amounts[i])));
  }
}
