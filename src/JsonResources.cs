using System;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// The settings shipped with the game: Resources/&lt;name&gt;.json read as T.
/// </summary>
public static class JsonResources {
  public static T Load<T>(string name) {
    return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".json")));
  }
}
