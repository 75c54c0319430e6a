// Stand-in for the game's server (reached over the network in the game): its data is read from a
// JSON file the host names (the example's --server FILE), or set directly. It keeps the data as one
// parsed JSON object that each part reads by its own section, and it answers the server clock.
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Services {

  /// <summary>The game's server: its data and its clock.</summary>
  public static class GameServer {
    static JObject data = new JObject();
    static DateTime machineUtcAtLoad = DateTime.UtcNow;
    static float timeAtLoad;

    /// <summary>The server's data, one section a part; setting it counts as a new load.</summary>
    public static JObject Data {
      get { return data; }
      set {
        data = value;
        machineUtcAtLoad = DateTime.UtcNow;
        timeAtLoad = Time.time;
      }
    }

    /// <summary>Loads the data from a JSON file.</summary>
    public static void Load(string path) {
      Data = JObject.Parse(File.ReadAllText(path));
    }

    /// <summary>
    /// The server clock: the data's "serverTime" (UTC) when present, else the machine's UTC time at
    /// the load, moved on by the engine's frame time since the load. Null while the device is
    /// offline, as the server cannot be reached then.
    /// </summary>
    public static DateTime? GetServerTime() {
      if (Application.internetReachability == NetworkReachability.NotReachable) return null;
      JToken serverTime = data["serverTime"];
      DateTime start = serverTime != null ? ((DateTime)serverTime).ToUniversalTime() : machineUtcAtLoad;
      return start.AddSeconds(Time.time - timeAtLoad);
    }
  }
}
