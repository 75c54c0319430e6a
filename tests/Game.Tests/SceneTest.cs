using System;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene at time zero, with no tweens and no sounds.
public abstract class SceneTest : IDisposable {
  protected SceneTest() {
    Clear();
  }

  public void Dispose() {
    Clear();
    // A test's save folder (see GameStartTests.StartGame) goes with it.
    if (Application.persistentDataPath.Contains("game-test-") && Directory.Exists(Application.persistentDataPath)) {
      Directory.Delete(Application.persistentDataPath, true);
    }
  }

  static void Clear() {
    DOTween.KillAll();
    Engine.Reset();
    AudioSource.Played.Clear();
  }

  protected static void Run(float seconds) {
    Engine.Run(seconds);
  }
}
