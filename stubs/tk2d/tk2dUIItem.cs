// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using System;
using UnityEngine;

/// <summary>
/// A clickable UI item.
/// </summary>
public class tk2dUIItem : MonoBehaviour {
  /// <summary>Raised when the item is clicked.</summary>
  public event Action OnClick;

  /// <summary>
  /// The host's click (tk2d gets it from touch input): raises OnClick only while the item is
  /// enabled and its GameObject is active in the hierarchy.
  /// </summary>
  public void SimulateClick() {
    if (!enabled || !gameObject.activeInHierarchy) {
      return;
    }
    Action handler = OnClick;
    if (handler != null) {
      handler();
    }
  }
}
