// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>A sprite drawn from a collection: which sprite, its tint and its own scale (not the transform's).</summary>
public abstract class tk2dBaseSprite : MonoBehaviour {
  /// <summary>A property, so the scene builder leaves it empty.</summary>
  public tk2dSpriteCollectionData Collection { get; set; }
  public int spriteId { get; set; }
  public Color color { get; set; } = Color.white;
  public Vector3 scale { get; set; } = Vector3.one;

  /// <summary>The current sprite's definition, or null when there is no collection or the id is out of range.</summary>
  public tk2dSpriteDefinition CurrentSprite {
    get {
      tk2dSpriteDefinition[] definitions = Collection == null ? null : Collection.spriteDefinitions;
      return definitions == null || spriteId < 0 || spriteId >= definitions.Length ? null : definitions[spriteId];
    }
  }

  public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) {
    Collection = newCollection;
    spriteId = newSpriteId;
  }

  /// <summary>Switches to the sprite of that name in the current collection; false, and no change, when it is not there.</summary>
  public bool SetSprite(string name) {
    int id = Collection == null ? -1 : Collection.GetSpriteIdByName(name);
    if (id >= 0) spriteId = id;
    return id >= 0;
  }
}

/// <summary>A plain sprite.</summary>
public class tk2dSprite : tk2dBaseSprite {
}

/// <summary>A nine-sliced sprite, stretched to dimensions (width, height).</summary>
public class tk2dSlicedSprite : tk2dBaseSprite {
  public Vector2 dimensions { get; set; }
}
