/*
 * Pops a blood sprite from zero to full scale in 0.2s and fades it out over 1s, then deactivates
 * it. Alpha is reset to 1 first, so replays start visible.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BloodEffect : VisualEffect {

  public tk2dBaseSprite sprite;

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);
    sprite.scale = Vector3.zero;
    sprite.SetAlpha(1);

    var seq = DOTween.Sequence();
    seq.Append(sprite.DOToScale(Vector3.one, 0.2f))
      .Append(sprite.DOToAlpha(0, 1))
    .OnComplete(()=>{
      gameObject.SetActive(false);
    });

    gameObject.SetActive(true);
  }

}
