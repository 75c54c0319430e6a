using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// About copying sprite from another instance.
/// Therefore, for usage is in prefab(s) and script
///   > Build the scene with Component as the following if it is prefab, or use it on particular script asset like so.
///   > &lt;gameobjectName&gt;:SomeScript.cs - "SerializeField tk2dSpriteData spriteData;"
/// </summary>
[Serializable]
public struct tk2dSpriteData {

  /// <summary>
  /// Collection and Index together pick one sprite definition.
  /// </summary>
  public tk2dSpriteCollectionData Collection;
  public int Index;

  /// <summary>
  /// Throws if Collection is null or Index is outside spriteDefinitions.
  /// </summary>
  public string SpriteName {
    get {
      return Collection.spriteDefinitions[Index].name;
    }
  }
}
  
/// <summary>
/// Copies a sprite reference onto a tk2d sprite without redundant reassignment.
/// </summary>
public static class tk2dSpriteDataExtension {
  public static void SetSprite(this tk2dBaseSprite sprite, tk2dSpriteData spriteData) {
    // A null collection leaves the sprite unchanged.
    if (spriteData.Collection != null) {
      // If same instance and index, bypass
      if (sprite.Collection == spriteData.Collection && sprite.spriteId == spriteData.Index) {
        return;
      }
      else {
        // Otherwise, do current stuffs...
        sprite.SetSprite(spriteData.Collection, spriteData.Index);
      }
    }
  }
}
