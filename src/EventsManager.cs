using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Services;

/// <summary>
/// The live events, asked from the server at the game's start.
/// </summary>
public class EventsManager : MonoSingleton<EventsManager> {
  List<Event> events = new List<Event>();

  /// <summary>
  /// False until the server has answered with its live events.
  /// </summary>
  public bool IsEventLoadedFromServer { get; private set; }

  /// <summary>
  /// Asks the server for the live events; without an answer they stay not loaded.
  /// </summary>
  public void LoadEvents() {
    JArray liveEvents = EventServer.GetLiveEvents();
    if (liveEvents != null) {
      events = liveEvents.ToObject<List<Event>>();
      IsEventLoadedFromServer = true;
    }
  }

  /// <summary>
  /// The live event of that code, or null.
  /// </summary>
  public Event GetEventByEventCode(string eventCode) {
    return events.Find(ev => ev.eventCode == eventCode);
  }

  /// <summary>
  /// A live event: its code, its end (server UTC) and its data.
  /// </summary>
  public class Event {
    public string eventCode;
    public DateTime endDate;
    public EventData eventData;
  }

  public class EventData {
    /// <summary>
    /// The progress that unlocks the event for a player who has not prestiged.
    /// </summary>
    public int unlockProgressRequirement;
  }
}
