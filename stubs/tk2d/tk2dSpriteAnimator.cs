// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>Plays clips of an animation library on a sprite; remembers the clip playing.</summary>
public class tk2dSpriteAnimator : MonoBehaviour {
  /// <summary>A property, so the scene builder leaves it empty.</summary>
  public tk2dSpriteAnimation Library { get; set; }

  public tk2dSpriteAnimationClip CurrentClip { get; private set; }

  /// <summary>Plays the clip; a null clip changes nothing.</summary>
  public void Play(tk2dSpriteAnimationClip clip) {
    if (clip != null) CurrentClip = clip;
  }
}
