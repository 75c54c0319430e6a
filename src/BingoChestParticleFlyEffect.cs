using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Bingo chest reward particle.
/// </summary>
public class BingoChestParticleFlyEffect : VisualEffect {
  /// <summary>
  /// Flies a particle burst from fromPos to target and then lets the particles die out.
  /// </summary>
  [SerializeField]Transform glowEffectContainer;

  [SerializeField]ParticleSystem[] particleSysArr;

  Vector3 target;
  float delay = 1;
  /// <summary>
  /// After the delay, movement takes 1s and then a 2s tail, so each play lasts delay + 3s.
  /// </summary>
  float movementDuration = 1;

  private void Awake() {

  }

  /// <summary>
  /// Params for effect.
  /// </summary>
  public void SetParams(Vector3 target, Vector3 fromPos, float delay = 0) {
    // Position is set here, so SetParams must run before PlayEffect.
    transform.position = fromPos;
    this.target = target;
    this.delay = delay;
  }

  public override void PlayEffect(System.Action onCompleteHandler, System.Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);
    // The trigger fires when played, before the delay, not on arrival.
    InvokeTriggerEvent();
    gameObject.SetActiveWithCheck(true);

    var sequence = DOTween.Sequence();
    sequence.AppendInterval(delay);
    sequence.Append(transform.DOMove(target, movementDuration).SetEase(Ease.InOutCubic))
            .AppendCallback(() => {
      // Emission stops on arrival, but live particles keep fading during the 2s interval.
      StopEmittingParticleEffect();
    })
    .AppendInterval(2)
    .OnComplete(()=> {
      gameObject.SetActive(false);
      InvokeCompleteEvent();
    });
  }

  void StopEmittingParticleEffect() {
    // An empty array skips the stop.
    if (particleSysArr.Length > 0) {
      for (int i = 0; i < particleSysArr.Length; i++) {
        // true also stops child systems; StopEmitting keeps existing particles alive.
        particleSysArr[i].Stop(true, ParticleSystemStopBehavior.StopEmitting);
      }
    }
  }

}
