// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using System;
using UnityEngine;

/// <summary>A clickable UI item.</summary>
public class tk2dUIItem : MonoBehaviour {
  public event Action OnClick;

  /// <summary>The host's click: raises OnClick only while the item is enabled and active in the hierarchy.</summary>
  public void SimulateClick() {
    if (enabled && gameObject.activeInHierarchy && OnClick != null) OnClick();
  }
}
