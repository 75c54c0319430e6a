/*
 * Save fields for the custom creature manager: the creature, its list of parts, an unlock flag,
 * three rarity weights and a list of creature sets.
 */
using System.Collections.Generic;

/// <summary>
/// - OldVersion
/// </summary>
public class CustomCreatureManagerSaveData {

  public CustomCreatureSaveData Creature;

  public List<CustomCreaturePartSaveData> Parts;

  public bool UnlockKing;

  public int ComWeight;

  public int RareWeight;

  public int LegWeight;

  //# Creature Manager
  public List<CreatureSetData> creatureSets;
}
