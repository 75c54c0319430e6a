// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>
/// Plays clips of an animation library on a sprite; remembers the clip playing.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour {
  /// <summary>The library that clip names are looked up in (a property, so the scene builder leaves it empty).</summary>
  public tk2dSpriteAnimation Library { get; set; }

  /// <summary>The clip last played, or null.</summary>
  public tk2dSpriteAnimationClip CurrentClip { get; private set; }

  /// <summary>True once a clip has been played (blank art: clips have no frames to run out of).</summary>
  public bool Playing {
    get { return CurrentClip != null; }
  }

  /// <summary>Plays the clip; a null clip changes nothing.</summary>
  public void Play(tk2dSpriteAnimationClip clip) {
    if (clip != null) {
      CurrentClip = clip;
    }
  }

  /// <summary>Plays the library's clip of that name; a missing name changes nothing.</summary>
  public void Play(string name) {
    Play(Library == null ? null : Library.GetClipByName(name));
  }
}
