using System;
using UnityEngine;

/// <summary>
/// Raises OnOneSecondInterval once per second of frame time.
/// </summary>
public class PollingHelper : MonoSingleton<PollingHelper> {
  public event Action OnOneSecondInterval;
  float elapsed;

  void Update() {
    elapsed += Time.deltaTime;
    while (elapsed >= 1f) {
      elapsed -= 1f;
      if (OnOneSecondInterval != null) {
        OnOneSecondInterval();
      }
    }
  }
}
