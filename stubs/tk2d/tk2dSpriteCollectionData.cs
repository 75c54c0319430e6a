// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using System;
using UnityEngine;

/// <summary>
/// One named sprite of a collection. Blank art: a name and nothing to draw.
/// </summary>
[Serializable]
public class tk2dSpriteDefinition {
  public string name;
}

/// <summary>
/// A sprite collection: its definitions, indexed by sprite id. No textures.
/// </summary>
public class tk2dSpriteCollectionData : MonoBehaviour {
  public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

  /// <summary>
  /// The id of the first definition with this name, or -1 when there is none.
  /// </summary>
  public int GetSpriteIdByName(string name) {
    if (spriteDefinitions == null) {
      return -1;
    }
    for (int i = 0; i < spriteDefinitions.Length; i++) {
      if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) {
        return i;
      }
    }
    return -1;
  }
}
