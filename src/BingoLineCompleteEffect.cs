/*
 * Flashes a sliced line whose width SetLength sets: it fades in over 0.5s, fades out over 1.5s,
 * then calls the passed handler directly and deactivates itself.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BingoLineCompleteEffect : VisualEffect {
  public tk2dSlicedSprite lineSprite;
  Vector3 leftEnd;
  Vector3 rightEnd;

  public void SetLength(float length) {
    lineSprite.SetDimensionX(length);
  }

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);

    lineSprite.SetAlpha(0);

    var sequence = DOTween.Sequence();
    sequence
    .Append(lineSprite.DOToAlpha(1, 0.5f))
    .Append(lineSprite.DOToAlpha(0, 1.5f))
      .OnComplete(() => {
        // The handler may be null, so it is checked first.
        if (onCompleteHandler != null) {
          onCompleteHandler();
        }
        gameObject.SetActiveWithCheck(false);
      });

    gameObject.SetActiveWithCheck(true);
  }

}
