// Stand-in for the realtime race server: rooms over TCP on 127.0.0.1, one JSON packet {kind, isHostOnly, body} a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// A room of friend, party or global play, by its key code. Its host is the first player in it; its owner the one
    /// who opened it (the start button's), else the first who entered.
    /// </summary>
    public sealed class Room
    {
        public int Code;
        /// <summary>"friend", "party" or "global".</summary>
        public string Kind;
        public int RaceSeriesId;
        public int OwnerId = -1;
        /// <summary>Global play: the players that race-matching sent here; the entry is fixed when two are in.</summary>
        public int Matched;
        /// <summary>A party room is open once its owner's PARTY_OPEN came.</summary>
        public bool Open;
        public int Capacity;
        /// <summary>The entry is fixed (RACE_ENTRY_FIX): nobody enters any more.</summary>
        public bool Fixed;
        public readonly List<RealtimeServer.Player> Players = new List<RealtimeServer.Player>();
        /// <summary>The commands that won (type and authority) since the race's GET_READY.</summary>
        public readonly HashSet<string> WonCommands = new HashSet<string>();
        /// <summary>Every packet body that the room sent, with the id of the player it went to.</summary>
        public readonly List<KeyValuePair<int, JObject>> Sent = new List<KeyValuePair<int, JObject>>();

        public int HostId { get { return Players.Count == 0 ? -1 : Players[0].Id; } }
    }

    /// <summary>
    /// The realtime race server of friend, party and global play: a connection gets CONNECTED, enters a room by its key
    /// code (ENTRY_REQUEST, PARTY_OPEN, PARTY_ENTRY: PLAYER_ENTRY to all) and leaves by closing (PLAYER_LEAVE to the
    /// others). Announce packets go to every player of the room (host-only ones only from the host), the host's first
    /// COMMAND of a kind wins (GameHost's host authority), broadcasts go to the others, and message packets are answered as the client's SingleServerMock does.
    /// Its rooms are the state's, under the state's lock.
    /// </summary>
    public sealed class RealtimeServer : IDisposable
    {
        /// <summary>The messages that come back to the room as the announce of the same name (SingleServerMock).</summary>
        private static readonly string[] Answered = { "RACE_READY", "FIRST_RUNNER", "NPC_FIRST_RUNNER", "RACE_RESULT_END" };

        /// <summary>Announces that only the server makes.</summary>
        private static readonly string[] ServerMade = { "PLAYER_ENTRY", "PLAYER_LEAVE", "RACE_ENTRY_FIX" };

        private readonly ServerState state;
        private readonly TcpListener listener;

        /// <summary>A connected player: its id and room once it entered.</summary>
        public sealed class Player
        {
            public int Id = -1;
            public JObject Info;
            public Room Room;
            public StreamWriter Writer;
        }

        public RealtimeServer(ServerState state)
        {
            this.state = state;
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            state.RealtimeAddress = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        public void Dispose()
        {
            listener.Stop();
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            var player = new Player { Writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true } };
            try
            {
                lock (state) Send(player, "MESSAGE", new JObject { ["type"] = "CONNECTED" });
                var reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lock (state) Receive(player, JObject.Parse(line));
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is ObjectDisposedException)
            {
                // the player went away, or sent what is no packet
            }
            finally
            {
                lock (state) Leave(player);
                client.Close();
            }
        }

        private void Receive(Player player, JObject raw)
        {
            string kind = (string)raw["kind"];
            var body = JObject.Parse((string)raw["body"]);
            string type = (string)body["type"];
            Room room = player.Room;
            if (kind == "MESSAGE")
            {
                Message(player, type, body);
                return;
            }
            if (room == null) return;
            switch (kind)
            {
                case "ANNOUNCE":
                    if (ServerMade.Contains(type) || ((bool?)raw["isHostOnly"] == true && player.Id != room.HostId)) return;
                    if (type == "GET_READY") room.WonCommands.Clear();
                    foreach (var p in room.Players.ToList()) Send(p, kind, body);
                    break;
                case "COMMAND":
                    // GameHost's host authority: only the room's host wins race-start, race-end and race-series-end
                    if (player.Id != room.HostId || !room.WonCommands.Add(type + "/" + body["authorityType"])) return;
                    foreach (var p in room.Players.ToList()) Send(p, kind, body);
                    break;
                case "BROADCAST":
                    foreach (var p in room.Players.Where(p => p != player).ToList()) Send(p, kind, body);
                    break;
            }
        }

        private void Message(Player player, string type, JObject body)
        {
            Room room = player.Room;
            int code = (int?)body["keyCode"] ?? 0;
            switch (type)
            {
                case "ENTRY_REQUEST":
                    Room entered;
                    if (!state.Rooms.TryGetValue(code, out entered))
                    {
                        entered = state.Rooms[code] = new Room { Code = code, Kind = "friend", RaceSeriesId = (int)body["raceSeriesId"] };
                    }
                    if (entered.Fixed) return;
                    Enter(player, entered, body);
                    if (entered.Kind == "global" && entered.Players.Count == 2) FixEntry(entered);
                    break;
                case "PARTY_OPEN":
                    Room party;
                    if (!state.Rooms.TryGetValue(code, out party))
                    {
                        party = state.Rooms[code] = new Room { Code = code, Kind = "party", RaceSeriesId = (int)body["raceSeriesId"] };
                    }
                    party.Open = true;
                    party.OwnerId = (int)body["playerId"];
                    party.Capacity = (int)body["partyCapacity"];
                    Enter(player, party, body);
                    break;
                case "PARTY_ENTRY":
                    Room open;
                    if (state.Rooms.TryGetValue(code, out open) && open.Open && !open.Fixed && open.Players.Count < open.Capacity)
                    {
                        Enter(player, open, body);
                    }
                    else
                    {
                        Send(player, "MESSAGE", new JObject { ["type"] = "PARTY_ROOM_NOT_OPEN" });
                    }
                    break;
                case "RACE_ENTRY_FIX":
                    if (room != null && !room.Fixed && (int)body["playerId"] == room.OwnerId) FixEntry(room);
                    break;
                default:
                    if (room == null || !Answered.Contains(type)) return;
                    foreach (var p in room.Players.ToList()) Send(p, "ANNOUNCE", body);
                    break;
            }
        }

        private void Enter(Player player, Room room, JObject entry)
        {
            if (player.Room != null) Leave(player);
            player.Id = (int)entry["playerId"];
            player.Info = new JObject
            {
                ["playerProfilePacket"] = entry["playerProfilePacket"],
                ["raceSeriesStartTeamPacket"] = entry["raceSeriesStartTeamPacket"],
                ["playerMonsterPacketList"] = entry["playerMonsterPacketList"],
            };
            player.Room = room;
            room.Players.Add(player);
            if (room.OwnerId == -1) room.OwnerId = player.Id;
            var all = new JArray(room.Players.Select(p => p.Info));
            foreach (var p in room.Players.ToList())
            {
                Send(p, "ANNOUNCE", new JObject
                {
                    ["type"] = "PLAYER_ENTRY", ["entryPlayerInfoPacket"] = player.Info, ["allPlayerInfoPacketList"] = all,
                    ["hostPlayerId"] = room.HostId, ["rsuid"] = 0, ["ownerPlayerId"] = room.OwnerId,
                });
            }
        }

        /// <summary>The entry is fixed: the players race in the order they entered.</summary>
        private void FixEntry(Room room)
        {
            room.Fixed = true;
            var order = new JArray(room.Players.Select(p => p.Id));
            foreach (var p in room.Players.ToList()) Send(p, "ANNOUNCE", new JObject { ["type"] = "RACE_ENTRY_FIX", ["orderPlayerIds"] = order });
        }

        private void Leave(Player player)
        {
            Room room = player.Room;
            if (room == null) return;
            player.Room = null;
            room.Players.Remove(player);
            if (room.Players.Count == 0)
            {
                // kept, for what it sent; a party that nobody holds is no longer open
                room.Open = false;
                return;
            }
            foreach (var p in room.Players.ToList()) Send(p, "ANNOUNCE", new JObject { ["type"] = "PLAYER_LEAVE", ["leavePlayerId"] = player.Id });
        }

        private void Send(Player player, string kind, JObject body)
        {
            if (player.Room != null) player.Room.Sent.Add(new KeyValuePair<int, JObject>(player.Id, body));
            var raw = new JObject { ["kind"] = kind, ["isHostOnly"] = false, ["body"] = body.ToString(Formatting.None) };
            try
            {
                player.Writer.WriteLine(raw.ToString(Formatting.None));
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // gone: its reader ends and it leaves
            }
        }
    }
}
