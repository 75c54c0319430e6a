using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's crystals, and the ones acquired since the last reset (for the reward effects).
/// </summary>
public class CrystalManager : MonoSingleton<CrystalManager> {
  readonly List<CrystalData> newAcquiredCrystals = new List<CrystalData>();

  /// <summary>
  /// A crystal of a random kind, not owned yet.
  /// </summary>
  public CrystalData GetRandomNewCrystal() {
    return new CrystalData { kind = (CrystalData.Kind)Random.Range(0, 3) };
  }

  /// <summary>
  /// Adds the crystal to the player's and to the newly acquired ones.
  /// </summary>
  public void AcquireCrystal(CrystalData crystal) {
    SaveGameSystem.Instance.Data.Player.Crystals.Add(crystal);
    newAcquiredCrystals.Add(crystal);
  }

  /// <summary>
  /// A copy of the crystals acquired since the last reset.
  /// </summary>
  public List<CrystalData> GetNewAcquiredCrystals() {
    return new List<CrystalData>(newAcquiredCrystals);
  }

  public void ResetNewAcquiredCrystals() {
    newAcquiredCrystals.Clear();
  }
}
