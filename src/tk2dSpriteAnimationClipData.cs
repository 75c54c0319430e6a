using System;

/// <summary>
/// A clip picked by animation library and clip name; the animation counterpart of tk2dSpriteData.
/// </summary>
[Serializable]
public struct tk2dSpriteAnimationClipData {
  public tk2dSpriteAnimation Animation;
  public string ClipName;
}
