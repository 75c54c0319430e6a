using System.Collections.Generic;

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
      texts = sheets[sheet] = JsonResources.Load<Dictionary<string, string>>(sheet);
    }
    string text;
    return texts.TryGetValue(key, out text) ? text : key;
  }
}
