using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: builds the scene, starts the game, runs the steps and prints what a player would see.
/// Usage: [--save FILE] [--server FILE] STEP...   Steps: show NAME, click NAME[#N], wait SECONDS,
/// play EFFECT, print. Then the game quits and the save's path is printed.
/// </summary>
public static class Program {
  const float FrameTime = 1f / 30f;

  public static int Main(string[] args) {
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    var options = new Dictionary<string, string>();
    var steps = new List<string>(args);
    while (steps.Count > 1 && steps[0].StartsWith("--")) {
      options[steps[0]] = steps[1];
      steps.RemoveRange(0, 2);
    }
    Scene.Start(options);
    Host.Report();
    // What the stand-ins received is printed as it happens, frame by frame.
    Engine.Ticked += dt => Host.Report();
    for (int i = 0; i < steps.Count; i++) {
      string step = steps[i];
      string arg = step == "print" || i + 1 >= steps.Count ? null : steps[++i];
      Console.WriteLine("> " + step + (arg == null ? "" : " " + arg));
      switch (step) {
        case "show": Scene.Show(arg); break;
        case "click": Host.Click(arg); break;
        case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameTime); break;
        case "play": Scene.Play(arg); break;
        case "print": Host.Print(); break;
        default:
          Console.Error.WriteLine("unknown step: " + step);
          return 2;
      }
      Host.Report();
    }
    // The player closes the game, which saves it.
    Application.Quit();
    Console.WriteLine("  save: " + SaveGameSystem.FilePath);
    return 0;
  }
}
