// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>A progress bar filled from 0 to 1.</summary>
public class tk2dUIProgressBar : MonoBehaviour {
  float percent;

  /// <summary>The fill, clamped to 0..1.</summary>
  public float Value { get { return percent; } set { percent = Mathf.Clamp01(value); } }
}
