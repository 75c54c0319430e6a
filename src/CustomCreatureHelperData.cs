/// <summary>
/// Overall data not only the selected data.
/// It help to handle UI between creature.
/// </summary>
public class CustomCreatureHelperData {

  /// <summary>
  /// Creature slot data.
  /// </summary>
  public CustomCreatureSlotSaveData creatureSlotData;

  /// <summary>
  /// Currently selected creature data.
  /// </summary>
  public CustomCreatureSaveData creatureData;

  /// <summary>
  /// Player level - for external usage.
  /// </summary>
  public int playerLevel;

}
