using UnityEngine;

/// <summary>
/// A glow that keeps turning; its sprites are coloured and faded together.
/// </summary>
public class RotatingGlowEffect : MonoBehaviour {
  public tk2dSpriteGroup glowSprites = new tk2dSpriteGroup();

  /// <summary>
  /// Degrees a second.
  /// </summary>
  public float rotationSpeed = -30f;

  void Update() {
    Vector3 angles = transform.localEulerAngles;
    angles.z = (angles.z + rotationSpeed * Time.deltaTime) % 360f;
    transform.localEulerAngles = angles;
  }

  /// <summary>
  /// Shows spriteData on every glow sprite.
  /// </summary>
  public void SetGlowSprites(tk2dSpriteData spriteData) {
    foreach (tk2dBaseSprite sprite in glowSprites.sprites) {
      sprite.SetSprite(spriteData);
    }
  }

  /// <summary>
  /// Hides the glow and turns it back to its start.
  /// </summary>
  public void ResetEffects() {
    glowSprites.SetAlpha(0);
    transform.localEulerAngles = Vector3.zero;
  }

  public float GetGlowSpritesAlpha() {
    return glowSprites.sprites[0].color.a;
  }

  public void SetGlowSpritesAlpha(float alpha) {
    glowSprites.SetAlpha(alpha);
  }
}
