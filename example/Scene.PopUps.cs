using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pop-ups of the scene and their manager.
/// </summary>
public static partial class Scene {
  /// <summary>The pop-ups that have no PopUpType, by class name.</summary>
  static readonly Dictionary<string, PopUp> popUps = new Dictionary<string, PopUp>();

  static void BuildPopUps() {
    PopUpManager manager = Engine.Build<PopUpManager>("PopUpManager");
    manager.popUps = new PopUp[Enum.GetValues(typeof(PopUpManager.PopUpType)).Length];
    manager.gameObject.SetActive(true);
    AddPopUp<UnlockAtPopup>(PopUpManager.PopUpType.UNLOCKAT);
    AddPopUp<StatisticsPopUp>();
  }

  /// <summary>
  /// Builds a pop-up of type T, inactive as in the scene, and registers it under its PopUpType, or
  /// under its class name when it has none.
  /// </summary>
  static T AddPopUp<T>(PopUpManager.PopUpType? type = null) where T : PopUp {
    T popUp = Engine.Build<T>(typeof(T) == typeof(PopUp) ? type.ToString() : typeof(T).Name);
    if (type == null) popUps[typeof(T).Name] = popUp;
    else MonoSingleton<PopUpManager>.Instance.popUps[(int)type] = popUp;
    return popUp;
  }
}
