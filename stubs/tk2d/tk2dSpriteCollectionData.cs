// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using System;
using UnityEngine;

/// <summary>One named sprite of a collection. Blank art: nothing to draw.</summary>
[Serializable]
public class tk2dSpriteDefinition {
  public string name;
}

/// <summary>A sprite collection: its definitions, indexed by sprite id. No textures.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour {
  public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

  /// <summary>The id of the first definition with this name, or -1.</summary>
  public int GetSpriteIdByName(string name) {
    return spriteDefinitions == null ? -1 : Array.FindIndex(spriteDefinitions, d => d != null && d.name == name);
  }
}
