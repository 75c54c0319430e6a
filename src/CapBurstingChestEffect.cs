using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A chest shakes until its cap bursts off, then shows the crystals it held for a second and
/// completes.
/// </summary>
public class CapBurstingChestEffect : VisualEffect {
  public tk2dBaseSprite chestSprite;
  public tk2dBaseSprite capSprite;
  public tk2dTextMesh rewardText;

  List<CrystalData> crystalDataList = new List<CrystalData>();

  /// <summary>
  /// The crystals the chest holds, set before it plays.
  /// </summary>
  public void SetCrystalDataList(List<CrystalData> crystalDataList) {
    this.crystalDataList = crystalDataList;
  }

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);
    rewardText.SetText(string.Empty);
    capSprite.transform.localPosition = Vector3.zero;
    capSprite.SetAlpha(1f);
    DOTween.Sequence()
      .Append(chestSprite.transform.DOShakePosition(0.5f, new Vector3(10f, 10f, 0f)))
      .Append(capSprite.transform.DOLocalMoveY(200f, 0.3f))
      .Join(capSprite.DOToAlpha(0f, 0.3f))
      .AppendCallback(() => rewardText.SetText(UIManager.GetReceivedText(0, 0, crystalDataList.Count, 0, 0, 0)))
      .AppendInterval(1f)
      .AppendCallback(InvokeCompleteEvent);
  }
}
