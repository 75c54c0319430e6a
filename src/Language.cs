using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// The localised texts, one sheet a file in Resources (Resources/Game.json for the sheet "Game").
/// </summary>
public static class Language {
  static readonly Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

  /// <summary>
  /// The text of key in sheet; a key the sheet does not hold comes back as the key itself.
  /// </summary>
  public static string Get(string key, string sheet = "Game") {
    Dictionary<string, string> texts;
    if (!sheets.TryGetValue(sheet, out texts)) {
      string path = Path.Combine(AppContext.BaseDirectory, "Resources", sheet + ".json");
      texts = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
      sheets[sheet] = texts;
    }
    string text;
    return texts.TryGetValue(key, out text) ? text : key;
  }
}
