/*
 * Plays a buy pop-up for the EvmevanCrab and reads its thumbnail from the special creature system
 * each time it plays. The glow and icon scale in over 0.3s and hold for 1s, and the trigger event
 * fires at 1.3s. They then scale out over 0.3s, and after another 1s the object deactivates and
 * the completion event fires, 2.6s in total. Awake starts an endless glow rotation that OnDestroy
 * kills.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class EvmevanCrabBuyEffect : VisualEffect {

  public Transform glowEffectContainer;

  public Transform iconContainer;

  public tk2dBaseSprite iconSprite;

  private void Awake() {
    glowEffectContainer.DORotate(new Vector3(0, 0, -30), 1, RotateMode.Fast)
      .SetRelative()
      .SetLoops(-1, LoopType.Incremental);
  }

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);

    var creatureSlot = SpecialCreatureSystem.Instance.GetCreatureSlotByCreatureType(SpecialCreatureSystem.CreatureType.EvmevanCrab);
    glowEffectContainer.localScale = Vector3.zero;
    iconContainer.localScale = Vector3.zero;
    iconSprite.SetSprite(creatureSlot.CreatureThumbnailSprite);

    var sequence = DOTween.Sequence();
    sequence.Append(glowEffectContainer.DOScale(1, 0.3f))
      .Join(iconContainer.DOScale(1, 0.3f))
      .AppendInterval(1)
      .AppendCallback(() => {
        InvokeTriggerEvent();
      })
      .Append(glowEffectContainer.DOScale(0, 0.3f))
      .Join(iconContainer.DOScale(0, 0.3f))
      .AppendInterval(1)
      .OnComplete(() => {
        gameObject.SetActive(false);
        InvokeCompleteEvent();
      });

    gameObject.SetActive(true);
  }

  void OnDestroy() {
    glowEffectContainer.DOKill();
  }
}
