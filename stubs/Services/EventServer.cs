// Stand-in for the events part of the game's server (reached over the network in the game): it
// answers the "events" section of the server's data (GameServer.Data), the live events as the server
// sends them in JSON, each with its eventCode, endDate (UTC) and eventData (unlockProgressRequirement).
// With the device offline there is no answer.
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Services {

  /// <summary>The server's events service.</summary>
  public static class EventServer {
    /// <summary>The live events (none when the data has no events section), or null while offline.</summary>
    public static JArray GetLiveEvents() {
      if (Application.internetReachability == NetworkReachability.NotReachable) return null;
      return GameServer.Data["events"] as JArray ?? new JArray();
    }
  }
}
