// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using System;
using UnityEngine;

/// <summary>A named animation clip. Blank art: no frames.</summary>
[Serializable]
public class tk2dSpriteAnimationClip {
  public string name;
}

/// <summary>A library of named animation clips.</summary>
public class tk2dSpriteAnimation : MonoBehaviour {
  public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

  /// <summary>The first clip with this name, or null.</summary>
  public tk2dSpriteAnimationClip GetClipByName(string name) {
    return clips == null ? null : Array.Find(clips, c => c != null && c.name == name);
  }
}
