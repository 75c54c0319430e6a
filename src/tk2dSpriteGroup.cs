using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A set of sprites that are faded or tinted together.
/// </summary>
[Serializable]
public class tk2dSpriteGroup {
  public tk2dBaseSprite[] sprites;

  /// <summary>
  /// Set alpha value for all sprite
  /// </summary>
  public void SetAlpha(float alpha) {
    // Every entry must be non-null, or the loop throws partway through and earlier sprites keep
    // their new alpha.
    for (int i = 0; i < sprites.Length; i++) {
      sprites[i].SetAlpha(alpha);
    }
  }

  /// <summary>
  /// Do transition alpha to all sprite
  /// </summary>
  public DG.Tweening.Tween DOToAlpha(float endValue, float duration) {
    // Join runs all the fades in parallel, so the whole sequence lasts one duration.
    var seq = DG.Tweening.DOTween.Sequence();
    for (int i = 0; i < sprites.Length; i++) {
      seq.Join(sprites[i].DOToAlpha(endValue, duration));
    }
    // Uses this group as the id, so DOTween.Kill(group) can stop the fade.
    seq.SetId(this);
    return seq;
  }

  /// <summary>
  /// Change color for all sprite
  /// </summary>
  public void SetColor(Color color) {
    for (int i = 0; i < sprites.Length; i++) {
      sprites[i].color = color;
    }
  }
}
