using System;
using Services;
using UnityEngine;

/// <summary>
/// The server's clock: synced at start, then moved on by frame time.
/// </summary>
public class TimeManager : MonoSingleton<TimeManager> {
  DateTime syncedTime;
  float syncedAt;

  /// <summary>
  /// True once the server has given its time.
  /// </summary>
  public bool IsServerTimeSync { get; private set; }

  /// <summary>
  /// The server's UTC time; the device's until the server time is synced.
  /// </summary>
  public DateTime ServerUtcTime {
    get { return IsServerTimeSync ? syncedTime.AddSeconds(Time.time - syncedAt) : DateTime.UtcNow; }
  }

  /// <summary>
  /// Asks the server for its time; without an answer the time stays unsynced.
  /// </summary>
  public void SyncServerTime() {
    DateTime? serverTime = GameServer.GetServerTime();
    if (serverTime.HasValue) {
      syncedTime = serverTime.Value;
      syncedAt = Time.time;
      IsServerTimeSync = true;
    }
  }
}
