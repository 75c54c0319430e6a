using System;

/// <summary>
/// Saved data of a custom creature.
/// </summary>
[Serializable]
public class CustomCreatureSaveData {
}
