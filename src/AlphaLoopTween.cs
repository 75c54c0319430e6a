using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fades a sprite's alpha between maxAlpha and minAlpha, back and forth, while enabled. The tween
/// uses this component as its id, so DOTween.Kill(alphaLoopTween) stops it.
/// </summary>
public class AlphaLoopTween : MonoBehaviour {
  public tk2dBaseSprite sprite;
  public float minAlpha = 0.3f;
  public float maxAlpha = 1f;
  public float duration = 1f;

  void OnEnable() {
    sprite.SetAlpha(maxAlpha);
    sprite.DOToAlpha(minAlpha, duration).SetLoops(-1, LoopType.Yoyo).SetId(this);
  }

  void OnDisable() {
    DOTween.Kill(this);
  }
}
