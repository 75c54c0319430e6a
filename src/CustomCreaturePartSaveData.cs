/// <summary>
/// Saved state of one creature part: its key, its level and a new flag.
/// </summary>
public class CustomCreaturePartSaveData {

  public string Key;

  public int Lvl;

  public bool New;

}
