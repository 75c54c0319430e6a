using System;

/// <summary>
/// The tournament state kept on the device.
/// </summary>
public class TournamentManagerSaveData {

  /// <summary>
  /// The joined room on the server; null while no room is joined.
  /// </summary>
  public string RoomId;

  /// <summary>
  /// The date of the joined tournament; it picks the tournament mission.
  /// </summary>
  public DateTime Date;

  public TournamentManager.PlayerStatus Status;

  /// <summary>
  /// All trophies won; they make the tier.
  /// </summary>
  public int Trophies;

  /// <summary>
  /// The progress the server has; the player's progress past it is not uploaded yet.
  /// </summary>
  public int UploadedProgress;

}
