// Stand-in for 2D Toolkit (tk2d), written from the game's calls; not tk2d's source.
using UnityEngine;

/// <summary>
/// A sprite drawn from a collection: which sprite, its tint and its own scale (not the transform's).
/// </summary>
public abstract class tk2dBaseSprite : MonoBehaviour {
  /// <summary>The collection the sprite is drawn from (a property, so the scene builder leaves it empty).</summary>
  public tk2dSpriteCollectionData Collection { get; set; }

  /// <summary>Index of the sprite in Collection.spriteDefinitions.</summary>
  public int spriteId { get; set; }

  /// <summary>Tint, alpha included; white by default.</summary>
  public Color color { get; set; } = Color.white;

  /// <summary>The sprite's own scale; one by default.</summary>
  public Vector3 scale { get; set; } = Vector3.one;

  /// <summary>The current sprite's definition, or null when there is no collection or the id is out of range.</summary>
  public tk2dSpriteDefinition CurrentSprite {
    get {
      tk2dSpriteDefinition[] definitions = Collection == null ? null : Collection.spriteDefinitions;
      if (definitions == null || spriteId < 0 || spriteId >= definitions.Length) {
        return null;
      }
      return definitions[spriteId];
    }
  }

  /// <summary>Switches to another collection and a sprite in it.</summary>
  public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId) {
    Collection = newCollection;
    spriteId = newSpriteId;
  }

  /// <summary>Switches to another sprite of the current collection.</summary>
  public void SetSprite(int newSpriteId) {
    spriteId = newSpriteId;
  }

  /// <summary>Switches to the sprite of that name in the current collection; false, and no change, when it is not there.</summary>
  public bool SetSprite(string name) {
    int id = Collection == null ? -1 : Collection.GetSpriteIdByName(name);
    if (id < 0) {
      return false;
    }
    spriteId = id;
    return true;
  }
}

/// <summary>
/// A plain sprite.
/// </summary>
public class tk2dSprite : tk2dBaseSprite {
}

/// <summary>
/// A nine-sliced sprite, stretched to a width and height.
/// </summary>
public class tk2dSlicedSprite : tk2dBaseSprite {
  /// <summary>Width (x) and height (y) of the stretched sprite.</summary>
  public Vector2 dimensions { get; set; }
}
