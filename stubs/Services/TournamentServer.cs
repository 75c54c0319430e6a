// Stand-in for the tournament part of the game's server (reached over the network in the game). It
// reads the "tournament" section of the server's data (GameServer.Data): the join start and end, the
// tournament's end, and the rooms by id, each with its players' end time and its players (name,
// progress). It ranks a room by progress and takes the player's uploads into the room. Each answer
// comes Latency seconds of frame time after the call; with the device offline it is NoInternet.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Services {

  public enum ServerStatus { Ok, NoInternet, NotFound }

  /// <summary>A call to the server: done once its answer has arrived.</summary>
  public class ServerCall<T> {
    internal float due;
    public ServerStatus status;
    public T answer;
    public bool isDone { get { return Time.time >= due; } }
  }

  /// <summary>The tournament's times (UTC).</summary>
  public class TournamentTimes {
    public DateTime joinStart, joinEnd, end;
  }

  /// <summary>A room's ranking: its players sorted by progress, rank 1 first, and its times (UTC).</summary>
  public class TournamentRoom {
    public DateTime playerEnd, end;
    public List<RoomPlayer> players;
  }

  public class RoomPlayer {
    public int rank;
    public string name;
    public int progress;
  }

  /// <summary>The server's tournament service.</summary>
  public static class TournamentServer {
    /// <summary>Seconds of frame time until an answer arrives.</summary>
    public static float Latency = 0.5f;

    static JObject Section { get { return GameServer.Data["tournament"] as JObject; } }

    static JObject Room(string roomId) {
      return Section == null || roomId == null ? null : Section["rooms"]?[roomId] as JObject;
    }

    static ServerCall<T> Answer<T>(Func<T> answer, bool found) {
      var call = new ServerCall<T> { due = Time.time + Latency };
      if (Application.internetReachability == NetworkReachability.NotReachable) call.status = ServerStatus.NoInternet;
      else if (!found) call.status = ServerStatus.NotFound;
      else call.answer = answer();
      return call;
    }

    static DateTime Utc(JToken time) {
      return ((DateTime)time).ToUniversalTime();
    }

    /// <summary>The join start and end and the tournament's end.</summary>
    public static ServerCall<TournamentTimes> GetTournament() {
      return Answer(() => new TournamentTimes {
        joinStart = Utc(Section["joinStart"]), joinEnd = Utc(Section["joinEnd"]), end = Utc(Section["end"])
      }, Section != null);
    }

    /// <summary>The room's players ranked by progress, with the players' and the tournament's end.</summary>
    public static ServerCall<TournamentRoom> GetRoom(string roomId) {
      JObject room = Room(roomId);
      return Answer(() => {
        List<RoomPlayer> players = room["players"].Select(p => new RoomPlayer { name = (string)p["name"], progress = (int)p["progress"] })
          .OrderByDescending(p => p.progress).ToList();
        for (int i = 0; i < players.Count; i++) players[i].rank = i + 1;
        return new TournamentRoom { playerEnd = Utc(room["playerEnd"]), end = Utc(Section["end"]), players = players };
      }, room != null);
    }

    /// <summary>Replaces the player's progress in the room (the player joins the room's list if missing).</summary>
    public static ServerCall<bool> UploadProgress(string roomId, string playerName, int prestigeCount, int progress) {
      JObject room = Room(roomId);
      return Answer(() => {
        var players = (JArray)room["players"];
        JToken player = players.FirstOrDefault(p => (string)p["name"] == playerName);
        if (player == null) players.Add(player = new JObject { { "name", playerName } });
        player["progress"] = progress;
        player["prestigeCount"] = prestigeCount;
        return true;
      }, room != null);
    }
  }
}
