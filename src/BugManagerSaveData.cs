using System;

/// <summary>
/// Saved monthly bug event state, checked against the event id.
/// </summary>
public class BugManagerSaveData {

  /// <summary>
  /// For Monthly Event to check valid
  /// </summary>
  public string EventId;

  /// <summary>
  /// Bug time
  /// </summary>
  public DateTime Bug;

  /// <summary>
  /// Bugs count
  /// </summary>
  public int BugsActivated;

}
