/// <summary>
/// A localisation key of the sheet "Game", kept in settings.
/// </summary>
public class LanguageKey {
  public string key;

  public string GetText() {
    return Language.Get(key);
  }
}
