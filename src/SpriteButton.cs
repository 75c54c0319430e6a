using System;
using UnityEngine;

/// <summary>
/// A button drawn as a sprite. Clicks reach it through the tk2dUIItem on the same object; while it
/// is not enabled (IsEnabled false, or the component disabled) clicks are blocked.
/// </summary>
[RequireComponent(typeof(tk2dUIItem))]
public class SpriteButton : MonoBehaviour {
  public event Action OnClick;

  public tk2dBaseSprite buttonSprite;

  bool isEnabled = true;
  tk2dUIItem uiItem;

  public bool IsEnabled {
    get { return isEnabled; }
    set {
      isEnabled = value;
      Refresh();
    }
  }

  void Awake() {
    uiItem = GetComponent<tk2dUIItem>();
    uiItem.OnClick += UIItemClickHandler;
    Refresh();
  }

  void OnEnable() {
    Refresh();
  }

  void OnDisable() {
    Refresh();
  }

  void Refresh() {
    if (uiItem != null) {
      uiItem.enabled = enabled && isEnabled;
    }
  }

  void UIItemClickHandler() {
    if (OnClick != null) {
      OnClick();
    }
  }
}
