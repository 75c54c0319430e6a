using System;

/// <summary>
/// Saved data of a custom creature slot.
/// </summary>
[Serializable]
public class CustomCreatureSlotSaveData {
}
