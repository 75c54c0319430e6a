// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>A scrolling view over content longer than the visible area.</summary>
public class tk2dUIScrollableArea : MonoBehaviour {
  float percent;

  public float ContentLength { get; set; }

  public float VisibleAreaLength { get; set; }

  /// <summary>Scroll position from 0 (start) to 1 (end), clamped.</summary>
  public float Value { get { return percent; } set { percent = Mathf.Clamp01(value); } }
}
