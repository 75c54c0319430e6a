using System;
using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from an empty scene at time zero, with no tweens and no sounds.
/// </summary>
public abstract class SceneTest : IDisposable {
  protected SceneTest() {
    Clear();
  }

  public void Dispose() {
    Clear();
  }

  static void Clear() {
    DOTween.KillAll();
    Engine.Reset();
    AudioSource.Played.Clear();
  }

  /// <summary>
  /// Runs frames of 1/30 s for the given seconds.
  /// </summary>
  protected static void Run(float seconds) {
    Engine.Run(seconds);
  }
}
