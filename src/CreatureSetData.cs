using System;

/// <summary>
/// A saved creature set.
/// </summary>
[Serializable]
public class CreatureSetData {
}
