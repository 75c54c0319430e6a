/*
 * Plays a timed banner effect on one DOTween sequence. The background fades in over 0.3s, and at
 * 0.2s the text pops in with an elastic scale while the particles start. The particles stop at 2s,
 * the text and background fade out from 2.5s to 3.5s, and then the object deactivates itself.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ArtifactSetCompleteEffect : VisualEffect {
  public tk2dBaseSprite background;
  public tk2dTextMesh textMesh;
  [UnityEngine.Serialization.FormerlySerializedAs("particleSystem")]
  public ParticleSystem effectsParticleSystem;

  public override void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    base.PlayEffect(onCompleteHandler, onTriggerHandler);

    // Start state is reset on every play so a replay begins hidden and unscaled, whatever the last
    // run left behind.
    background.SetAlpha(0);
    textMesh.transform.localScale = Vector3.zero;
    textMesh.SetAlpha(1);

    var sequence = DOTween.Sequence();
    sequence.Insert(0, background.DOToAlpha(1, 0.3f))
    .Insert(0.2f, textMesh.transform.DOScale(1, 0.5f).SetEase(Ease.OutElastic))
    .InsertCallback(0.2f, () => {
      effectsParticleSystem.Play();
    })
    .InsertCallback(2, () => {
      effectsParticleSystem.Stop();
    })
    .Insert(2.5f, textMesh.DOToAlpha(0, 1))
    .Insert(2.5f, background.DOToAlpha(0, 1))
    .OnComplete(() => {
      gameObject.SetActive(false);
    });

    gameObject.SetActive(true);
  }

}
