using System;

/// <summary>
/// Saved king mount state for the monthly event, checked against its event id.
/// </summary>
public class KingMountManagerSaveData {

  /// <summary>
  /// For Monthly Event to check valid
  /// </summary>
  public string EventId;

  /// <summary>
  /// - OldVersion
  /// </summary>
  public DateTime LastActivateSkill;

  /// <summary>
  /// - OldVersion
  /// </summary>
  public bool KingMount;

}
