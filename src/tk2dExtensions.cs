using UnityEngine;
using DG.Tweening;

/// <summary>
/// The game's helpers on tk2d sprites and text meshes: alpha, scale, size and text.
/// </summary>
public static class tk2dExtensions {
  public static void SetAlpha(this tk2dBaseSprite sprite, float alpha) {
    Color color = sprite.color;
    color.a = alpha;
    sprite.color = color;
  }

  public static void SetAlpha(this tk2dTextMesh textMesh, float alpha) {
    Color color = textMesh.color;
    color.a = alpha;
    textMesh.color = color;
  }

  /// <summary>
  /// Tweens the sprite's alpha; the sprite is the tween's target.
  /// </summary>
  public static Tween DOToAlpha(this tk2dBaseSprite sprite, float endValue, float duration) {
    return DOTween.To(() => sprite.color.a, sprite.SetAlpha, endValue, duration).SetTarget(sprite);
  }

  public static Tween DOToAlpha(this tk2dTextMesh textMesh, float endValue, float duration) {
    return DOTween.To(() => textMesh.color.a, textMesh.SetAlpha, endValue, duration).SetTarget(textMesh);
  }

  /// <summary>
  /// Tweens the sprite's own scale (not the transform's).
  /// </summary>
  public static Tween DOToScale(this tk2dBaseSprite sprite, Vector3 endValue, float duration) {
    return DOTween.To(() => sprite.scale, value => sprite.scale = value, endValue, duration).SetTarget(sprite);
  }

  /// <summary>
  /// Sets the width only.
  /// </summary>
  public static void SetDimensionX(this tk2dSlicedSprite sprite, float x) {
    Vector2 dimensions = sprite.dimensions;
    dimensions.x = x;
    sprite.dimensions = dimensions;
  }

  /// <summary>
  /// Sets the height only.
  /// </summary>
  public static void SetDimensionY(this tk2dSlicedSprite sprite, float y) {
    Vector2 dimensions = sprite.dimensions;
    dimensions.y = y;
    sprite.dimensions = dimensions;
  }

  /// <summary>
  /// Sets and commits the text; an unchanged text is committed again only when forceCommit is set.
  /// </summary>
  public static void SetText(this tk2dTextMesh textMesh, string text, bool forceCommit = false) {
    if (textMesh.text == text && !forceCommit) {
      return;
    }
    textMesh.text = text;
    textMesh.Commit();
  }

  /// <summary>
  /// Sets the localised text of key in sheet.
  /// </summary>
  public static void SetLanguageText(this tk2dTextMesh textMesh, string key, string sheet) {
    textMesh.SetText(Language.Get(key, sheet));
  }

  /// <summary>
  /// Sets the localised format text of key in sheet, filled with args.
  /// </summary>
  public static void SetLanguageFormatText(this tk2dTextMesh textMesh, string key, string sheet, params object[] args) {
    textMesh.SetText(string.Format(Language.Get(key, sheet), args));
  }
}
