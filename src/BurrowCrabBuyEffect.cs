/*
 * Plays a purchase pop-up with a sound at the start. The glow and icon scale in over 0.3s, hold
 * for 1s and scale out over 0.3s, then the object deactivates, about 1.6s in all. The glow
 * rotation set up in Awake loops forever and is killed in OnDestroy.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class BurrowCrabBuyEffect : VisualEffect {

  public tk2dUIItem overlay;

  public Transform glowEffectContainer;

  public Transform iconContainer;

  private void Awake() {
    glowEffectContainer.DORotate(new Vector3(0, 0, -30), 1, RotateMode.Fast)
      .SetRelative()
      .SetLoops(-1, LoopType.Incremental);
  }

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);

    // Both scales are reset to zero so each replay scales in from nothing.
    glowEffectContainer.localScale = Vector3.zero;
    iconContainer.localScale = Vector3.zero;

    var sequence = DOTween.Sequence();
    sequence.Append(glowEffectContainer.DOScale(1, 0.3f))
      .Join(iconContainer.DOScale(1, 0.3f))
      .AppendInterval(1)
      .Append(glowEffectContainer.DOScale(0, 0.3f))
      .Join(iconContainer.DOScale(0, 0.3f))
      .OnComplete(() => {
        gameObject.SetActive(false);
      });

    gameObject.SetActive(true);
    AudioManager.Instance.PlaySoundEffect(Audio.ARTIFACT_BOUGHT);
  }

  void OnDestroy() {
    glowEffectContainer.DOKill();
  }
}
