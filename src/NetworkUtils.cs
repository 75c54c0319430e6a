using UnityEngine;

/// <summary>
/// The device's network state.
/// </summary>
public static class NetworkUtils {
  public static bool IsConnectionReachable() {
    return Application.internetReachability != NetworkReachability.NotReachable;
  }
}
