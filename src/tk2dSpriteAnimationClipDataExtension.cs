/*
 * Lets an animator play clip data: it sets the data's library and plays the named clip, and does
 * nothing when the data has no library.
 */
using UnityEngine;

public static class tk2dSpriteAnimationClipDataExtension {
  public static void Play(this tk2dSpriteAnimator sprite, tk2dSpriteAnimationClipData spriteData) {
    if (spriteData.Animation!= null) {
      sprite.Library = spriteData.Animation;
      sprite.Play(sprite.Library.GetClipByName(spriteData.ClipName));
    }
  }
}
