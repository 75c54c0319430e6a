using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene the example plays: built in parts (effects, pop-ups, …), each in its own file.
/// </summary>
public static partial class Scene {
  static readonly Dictionary<string, VisualEffect> effects = new Dictionary<string, VisualEffect>();
  static readonly Dictionary<string, Action> effectSetUps = new Dictionary<string, Action>();

  /// <summary>
  /// Builds the scene and starts the game.
  /// </summary>
  public static void Start(Dictionary<string, string> options) {
    BuildEffects();
    BuildSystems();
  }

  /// <summary>
  /// Plays the scene's effect of that class, after the set-up its caller would do, and prints its
  /// handlers when they are called.
  /// </summary>
  public static void Play(string name) {
    VisualEffect effect;
    if (!effects.TryGetValue(name, out effect)) {
      Console.WriteLine("  no effect " + name);
      return;
    }
    Action setUp;
    if (effectSetUps.TryGetValue(name, out setUp)) setUp();
    effect.PlayEffect(() => Console.WriteLine("  " + name + ": complete"), () => Console.WriteLine("  " + name + ": trigger"));
  }

  public static void Show(string name) {
    Console.WriteLine("  no pop-up " + name);
  }

  /// <summary>
  /// Builds an effect of type T, inactive as in the scene, and registers it under its class name.
  /// </summary>
  static T AddEffect<T>(Action<T> setUp = null) where T : VisualEffect {
    T effect = Engine.Build<T>(typeof(T).Name);
    effects[typeof(T).Name] = effect;
    if (setUp != null) effectSetUps[typeof(T).Name] = () => setUp(effect);
    return effect;
  }
}
