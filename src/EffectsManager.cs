using System;
using UnityEngine;

/// <summary>
/// Plays the scene's effects by Effects value.
/// </summary>
public class EffectsManager : MonoSingleton<EffectsManager> {
  public enum Effects {
    EasterEventReward,
    GemBox
  }

  /// <summary>
  /// The scene's effects, one an Effects value, in the enum's order.
  /// </summary>
  public VisualEffect[] sceneEffects;

  public VisualEffect GetSceneEffect(Effects effect) {
    return sceneEffects[(int)effect];
  }

  /// <summary>
  /// Plays the scene's effect where it stands in the scene. The effect's object shows while it plays
  /// and hides when it completes, unless keepActive.
  /// </summary>
  public void PlayEffect(Effects effect, Transform parent, Vector3? position, Vector3? scale, Audio? sound, bool keepActive,
    Action onCompleteHandler, Action onTriggerHandler) {
    VisualEffect sceneEffect = GetSceneEffect(effect);
    sceneEffect.gameObject.SetActive(true);
    sceneEffect.PlayEffect(() => {
      sceneEffect.gameObject.SetActive(keepActive);
      if (onCompleteHandler != null) {
        onCompleteHandler();
      }
    }, onTriggerHandler);
  }
}
