/*
 * Shows a glow line whose width SetLength sets. PlayEffect only activates the object and
 * StopEffect only deactivates it, so the line stays shown until StopEffect is called.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class BoostedRuneLineGlowEffect : VisualEffect {
  public tk2dSlicedSprite lineSprite;
  public AlphaLoopTween alphaLoopTween;
  Vector3 leftEnd;
  Vector3 rightEnd;

  public void SetLength(float length) {
    lineSprite.SetDimensionX(length);
  }

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);
    gameObject.SetActiveWithCheck(true);
  }

  public override void StopEffect() {
    base.StopEffect();
    gameObject.SetActiveWithCheck(false);
  }

}
