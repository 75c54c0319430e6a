using System;
using UnityEngine;

/// <summary>
/// Base of the game's visual effects. PlayEffect keeps both handlers; the effect reports its moments
/// through InvokeTriggerEvent (mid-effect) and InvokeCompleteEvent (the end).
/// </summary>
public class VisualEffect : MonoBehaviour {
  Action onCompleteHandler;
  Action onTriggerHandler;

  public virtual void PlayEffect(Action onCompleteHandler, Action onTriggerHandler) {
    this.onCompleteHandler = onCompleteHandler;
    this.onTriggerHandler = onTriggerHandler;
  }

  /// <summary>
  /// Reports nothing by itself; an effect that completes on stop calls InvokeCompleteEvent.
  /// </summary>
  public virtual void StopEffect() {
  }

  protected void InvokeCompleteEvent() {
    if (onCompleteHandler != null) {
      onCompleteHandler();
    }
  }

  protected void InvokeTriggerEvent() {
    if (onTriggerHandler != null) {
      onTriggerHandler();
    }
  }
}
