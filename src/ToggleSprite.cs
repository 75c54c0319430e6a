using UnityEngine;

/// <summary>
/// A sprite that shows one of two sprites: the enabled one or the disabled one.
/// </summary>
public class ToggleSprite : MonoBehaviour {
  public tk2dBaseSprite sprite;
  public tk2dSpriteData enabledSprite;
  public tk2dSpriteData disabledSprite;

  public bool IsEnabled {
    set { sprite.SetSprite(value ? enabledSprite : disabledSprite); }
  }
}
