using System;

/// <summary>
/// The special creatures the player can buy, each in its own slot.
/// </summary>
public class SpecialCreatureSystem : MonoSingleton<SpecialCreatureSystem> {
  public enum CreatureType {
    EvmevanCrab
  }

  /// <summary>
  /// One special creature: its type and the thumbnail shown for it.
  /// </summary>
  [Serializable]
  public class CreatureSlot {
    public CreatureType creatureType;
    public tk2dSpriteData CreatureThumbnailSprite;
  }

  public CreatureSlot[] creatureSlots;

  /// <summary>
  /// The slot of that creature type, or null when there is none.
  /// </summary>
  public CreatureSlot GetCreatureSlotByCreatureType(CreatureType type) {
    return Array.Find(creatureSlots, slot => slot.creatureType == type);
  }
}
