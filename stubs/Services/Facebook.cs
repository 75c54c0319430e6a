// Stand-in for the Facebook SDK's share dialog: records what the game shares, for the host to print.
using System.Collections.Generic;

namespace Services {

  /// <summary>Facebook sharing.</summary>
  public static class Facebook {
    /// <summary>Each text shared, in order.</summary>
    public static readonly List<string> Shares = new List<string>();

    /// <summary>Shares a text on the player's feed.</summary>
    public static void Share(string text) {
      Shares.Add(text);
    }
  }
}
