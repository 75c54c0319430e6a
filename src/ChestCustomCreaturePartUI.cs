using DG.Tweening;
using UnityEngine;

/// <summary>
/// A creature part won from a chest: its picture, hidden under a cover until revealed, and its name.
/// </summary>
public class ChestCustomCreaturePartUI : MonoBehaviour {
  public tk2dBaseSprite itemSprite;
  public tk2dBaseSprite coverSprite;
  public tk2dTextMesh nameText;

  public void SetTextAlpha(float alpha) {
    nameText.SetAlpha(alpha);
  }

  /// <summary>
  /// Shows the cover instead of the part.
  /// </summary>
  public void HideItem() {
    itemSprite.SetAlpha(0);
    coverSprite.SetAlpha(1);
  }

  /// <summary>
  /// Fades the cover out and the part in over duration.
  /// </summary>
  public Tween RevealItem(float duration) {
    return DOTween.Sequence().Append(coverSprite.DOToAlpha(0, duration)).Join(itemSprite.DOToAlpha(1, duration));
  }

  /// <summary>
  /// Fades the name in over duration, after delay.
  /// </summary>
  public Tween FadeInText(float duration, float delay) {
    return nameText.DOToAlpha(1, duration).SetDelay(delay);
  }
}
