using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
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

  // The calls of the handlers of the effects played with Play.
  protected readonly List<string> calls = new List<string>();

  protected void Play(VisualEffect effect) {
    effect.PlayEffect(() => calls.Add("complete"), () => calls.Add("trigger"));
  }

  protected static void Click(SpriteButton button) {
    button.GetComponent<tk2dUIItem>().SimulateClick();
  }

  // A scene's private serialized field, as the scene sets it.
  protected static T Field<T>(object target, string name) {
    return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
  }

  protected static void SetField(object target, string name, object value) {
    target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
  }
}
