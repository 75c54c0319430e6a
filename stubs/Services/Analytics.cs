// Stand-in for the analytics service's SDK (sends to the service over the network in the game):
// records each design event the game sends, in order, for the host to print.
using System.Collections.Generic;

namespace Services {

  /// <summary>The analytics service.</summary>
  public static class Analytics {
    /// <summary>Each design event sent, in order.</summary>
    public static readonly List<string> DesignEvents = new List<string>();

    public static void SendDesignEvent(string eventName) {
      DesignEvents.Add(eventName);
    }
  }
}
