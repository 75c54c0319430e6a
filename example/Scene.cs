using System;
using System.Collections.Generic;
using System.IO;
using Services;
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
    BuildPopUps();
    BuildButterfly();
    BuildTournament();
    StartGame(options);
  }

  /// <summary>
  /// A fresh temp folder is the device's data folder. --save FILE: a copy of FILE there is the save,
  /// so a run never writes over FILE. --server FILE: the server's data. --network off: the device is
  /// offline. Then the game starts.
  /// </summary>
  static void StartGame(Dictionary<string, string> options) {
    string path;
    Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(Application.persistentDataPath);
    if (options.TryGetValue("--save", out path)) File.Copy(path, SaveGameSystem.FilePath);
    if (options.TryGetValue("--server", out path)) GameServer.Load(path);
    if (options.TryGetValue("--network", out path) && path == "off") Application.internetReachability = NetworkReachability.NotReachable;
    Engine.Build<AudioManager>("AudioManager").gameObject.SetActive(true);
    Engine.Build<GameManager>("GameManager").gameObject.SetActive(true);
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

  /// <summary>
  /// Shows a pop-up through the pop-up manager by its PopUpType value, or by its class name where it
  /// has no PopUpType, as the game's button for it does.
  /// </summary>
  public static void Show(string name) {
    PopUp popUp;
    if (Enum.IsDefined(typeof(PopUpManager.PopUpType), name)) {
      var type = (PopUpManager.PopUpType)Enum.Parse(typeof(PopUpManager.PopUpType), name);
      if (MonoSingleton<PopUpManager>.Instance.GetPopUp(type) != null) {
        MonoSingleton<PopUpManager>.Instance.ShowPopUp(type, false, false);
        return;
      }
    } else if (popUps.TryGetValue(name, out popUp)) {
      popUp.ShowPopUpWithEffect();
      return;
    }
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
