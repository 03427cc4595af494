// Stand-in for the game server: the matching cmds of multi play (global matching, friend match and party rooms).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// Each cmd gives a room of the realtime stand-in (its address and key code); the client then enters it there.
    /// Friend and party rooms are held under the opener (friendMatch, partyMatch) for race-api's friend-match-enter
    /// and party-match-enter to find by their code.
    /// </summary>
    public static class MultiApi
    {
        /// <summary>Seconds between keep-alives, and without one before the client gives the room up.</summary>
        private const int KeepaliveInterval = 3, KeepaliveTimeoutPeriod = 30;

        /// <summary>How long a friend or party room waits for its players (milliseconds).</summary>
        private const int Expire = 30 * 60 * 1000;

        /// <summary>
        /// race-api?cmd=race-matching (RaceMatchingPacket) -> RaceMatchingResultPacket: the global room of the race
        /// series that waits for a second player, else a new one (matchingId: its key code).
        /// </summary>
        public static JObject RaceMatching(ApiRequest request)
        {
            int raceSeriesId = (int)request.Packet["raceSeriesId"];
            Stage(request, raceSeriesId);
            var room = request.State.Rooms.Values.FirstOrDefault(r => r.Kind == "global" && r.RaceSeriesId == raceSeriesId && !r.Fixed && r.Matched < 2)
                ?? NewRoom(request, "global", raceSeriesId);
            room.Matched++;
            return new JObject
            {
                ["hostname"] = request.State.RealtimeAddress, ["matchingId"] = room.Code.ToString(), ["rsuid"] = Rsuid(request, room),
                ["keepaliveInterval"] = KeepaliveInterval, ["keepaliveTimeoutPeriod"] = KeepaliveTimeoutPeriod,
                ["npcMatchingPeriod"] = KeepaliveTimeoutPeriod, ["actionSkillTimeoutPeriod"] = 5f,
            };
        }

        /// <summary>
        /// race-api?cmd=friend-match-open (RaceFriendMatchOpenPacket) -> RaceFriendMatchOpenResultPacket: a new friend
        /// room of the race series, owned by the player, whose code friends enter by.
        /// </summary>
        public static JObject FriendMatchOpen(ApiRequest request)
        {
            int raceSeriesId = (int)request.Packet["raceSeriesId"];
            var room = NewRoom(request, "friend", raceSeriesId);
            var held = Held(request, room, "friendMatchCode");
            held["firstMatchReward"] = false;
            held["firstMatchRewardPlayerIdList"] = new JArray();
            request.Player["friendMatch"] = held;
            var result = (JObject)held.DeepClone();
            result["rsuid"] = Rsuid(request, room);
            return result;
        }

        /// <summary>
        /// race-api?cmd=party-match-open (RacePartyMatchOpenPacket) -> RacePartyMatchOpenResultPacket: a new party room of
        /// the race series, owned by the player, whose code others enter by once the owner opened it in the room.
        /// </summary>
        public static JObject PartyMatchOpen(ApiRequest request)
        {
            int raceSeriesId = (int)request.Packet["raceSeriesId"];
            var room = NewRoom(request, "party", raceSeriesId);
            var held = Held(request, room, "partyMatchCode");
            request.Player["partyMatch"] = held;
            var result = (JObject)held.DeepClone();
            result["rsuid"] = Rsuid(request, room);
            return result;
        }

        private static Room NewRoom(ApiRequest request, string kind, int raceSeriesId)
        {
            Stage(request, raceSeriesId);
            var room = new Room { Code = request.State.NextMatchCode++, Kind = kind, RaceSeriesId = raceSeriesId };
            if (kind != "global") room.OwnerId = (int)request.Player["playerProfilePacket"]["playerId"];
            request.State.Rooms[room.Code] = room;
            return room;
        }

        /// <summary>The room as the enter cmd gives it to a player who enters by its code.</summary>
        private static JObject Held(ApiRequest request, Room room, string codeName)
        {
            return new JObject
            {
                ["hostname"] = request.State.RealtimeAddress, [codeName] = room.Code.ToString(), ["raceSeriesId"] = room.RaceSeriesId,
                ["expire"] = Expire, ["stageId"] = Stage(request, room.RaceSeriesId), ["keepaliveInterval"] = KeepaliveInterval,
                ["keepaliveTimeoutPeriod"] = KeepaliveTimeoutPeriod, ["actionSkillTimeoutPeriod"] = 5f,
            };
        }

        private static string Rsuid(ApiRequest request, Room room)
        {
            return room.RaceSeriesId + "-" + request.Player["playerProfilePacket"]["playerId"] + "-" + room.Code;
        }

        /// <summary>The stage of the race series; a series that no stage has is refused.</summary>
        private static int Stage(ApiRequest request, int raceSeriesId)
        {
            var schedule = ServerState.List(request.State.GameData, "stageSchedulePacketList").FirstOrDefault(s =>
                s["stagePacket"]["raceSeriesPacketList"].Any(r => (int)r["raceSeriesId"] == raceSeriesId));
            if (schedule == null) throw new ApiError(400, 0, "no race series " + raceSeriesId);
            return (int)schedule["stagePacket"]["stageId"];
        }
    }
}
