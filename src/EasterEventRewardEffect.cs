using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// An event reward: its sprite pops in with the amounts given, which stay a second, then the effect
/// completes.
/// </summary>
public class EasterEventRewardEffect : VisualEffect {
  public int gemAmount;
  public int crystalAmount;
  public int skillPointAmount;
  public CrystalData[] crystalDataList = new CrystalData[0];

  public tk2dBaseSprite rewardSprite;
  public tk2dTextMesh rewardText;

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);
    rewardText.SetText(UIManager.GetReceivedText(gemAmount, skillPointAmount, crystalAmount + crystalDataList.Length, 0, 0, 0));
    rewardSprite.scale = Vector3.zero;
    DOTween.Sequence()
      .Append(rewardSprite.DOToScale(Vector3.one, 0.4f).SetEase(Ease.OutBack))
      .AppendInterval(1f)
      .AppendCallback(InvokeCompleteEvent);
  }
}
