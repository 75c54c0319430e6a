// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>
/// A scrolling view over content longer than the visible area.
/// </summary>
public class tk2dUIScrollableArea : MonoBehaviour {
  // Set in the scene; 540 is the view of the game's worked example (ButterflyMilestoneEventPopUp).
  [SerializeField] private float visibleAreaLength = 540f;
  private float percent;

  /// <summary>Length of the scrolled content.</summary>
  public float ContentLength { get; set; }

  /// <summary>Length of the visible part.</summary>
  public float VisibleAreaLength {
    get { return visibleAreaLength; }
    set { visibleAreaLength = value; }
  }

  /// <summary>Scroll position from 0 (start) to 1 (end), clamped.</summary>
  public float Value {
    get { return percent; }
    set { percent = Mathf.Clamp01(value); }
  }
}
