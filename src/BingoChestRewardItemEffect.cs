/*
 * Shows a reward icon with a spinning glow and a count label, then waits for a tap on the overlay
 * to hide it. PlayEffect resets scales and alpha, disables the overlay and the back button, waits
 * any delay set by SetDelay, and pops the glow, icon and label in together. The overlay is enabled
 * only after that. A tap calls StopEffect, which shrinks and fades everything in 0.3s, deactivates
 * the object, restores the back button and invokes the completion event.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Bingo chest reward particle with sprite.
/// </summary>
public class BingoChestRewardItemEffect : VisualEffect {
  public tk2dUIItem overlay;
  public Transform glowEffectContainer;
  public Transform iconContainer;
  public tk2dSprite iconSprite;
  public tk2dTextMesh multiplyNo;
  float delay = 0;

  /// <summary>
  /// The glow turns -30 degrees each second, relative and incremental, and loops forever whether or
  /// not the effect is playing; OnDestroy kills this tween.
  /// </summary>
  private void Awake() {
    overlay.OnClick += OverlayClickHandler;
    glowEffectContainer.DORotate(new Vector3(0, 0, -30), 1, RotateMode.Fast)
      .SetRelative()
      .SetLoops(-1, LoopType.Incremental);
  }

  void OverlayClickHandler() {
    StopEffect();
  }

  public void SetPos(Vector3 pos) {
    transform.position = pos;
  }

  /// <summary>
  /// Params for effect.
  /// </summary>
  public void SetParams(Vector3 pos, tk2dSpriteData icon, string amountText) {
    transform.position = pos;
    iconSprite.SetSprite(icon);
    multiplyNo.SetText(amountText, true);
  }

  public void SetDelay(float delay) {
    this.delay = delay;
  }

  /// <summary>
  /// For example, 3 gives "x3"; SetParams takes text that is already formatted.
  /// </summary>
  public string GetMultiplyFormat(int num) {
    return string.Format("x{0}", num);
  }

  public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);

    glowEffectContainer.localScale = Vector3.zero;
    iconContainer.localScale = Vector3.zero;
    multiplyNo.SetAlpha(0);
    // It stays disabled until the intro callback runs, so a tap cannot stop the effect halfway
    // through the intro.
    overlay.enabled = false;
    UIManager.Instance.IsBackButtonEnabled = false;

    var sequence = DOTween.Sequence();
    if (delay > 0) {
      sequence.PrependInterval(delay);
    }
    sequence.Append(glowEffectContainer.DOScale(0.4f, 0.3f))
      .Join(iconContainer.DOScale(1, 0.3f))
      .Join(multiplyNo.DOToAlpha(1, 0.4f))
    .AppendCallback(() => {
      overlay.enabled = true;
    });

    gameObject.SetActive(true);
    AudioManager.Instance.PlaySoundEffect(Audio.ARTIFACT_BOUGHT);
  }

  public override void StopEffect() {
    base.StopEffect();

    overlay.enabled = false;

    var sequence = DOTween.Sequence();
    sequence.Append(glowEffectContainer.DOScale(0f, 0.3f))
      .Join(iconContainer.DOScale(0, 0.3f))
      .Join(multiplyNo.DOToAlpha(0, 0.3f))
      .OnComplete(() => {
        gameObject.SetActive(false);
        UIManager.Instance.IsBackButtonEnabled = true;
        InvokeCompleteEvent();
      });
  }

  void OnDestroy() {
    glowEffectContainer.DOKill();
  }
}
