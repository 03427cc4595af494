// Stand-in for the game server: friend-api (search, request, approve, delete) and system-api's invite-code search.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// A player's friendIds are its friends (each pair holds the other), its friendRequestIds the players who asked it.
    /// Error codes at level 0, which the screens show: 310 a request to oneself, 311 a friend list full, 312 already asked
    /// or already friends (PlayerFriendRequestResultCode), 313 no such player.
    /// </summary>
    public static class FriendApi
    {
        /// <summary>
        /// friend-api?cmd=friend-search (PlayerFriendSearchPacket) -> PlayerSnapshotPacket of the player with that id.
        /// </summary>
        public static JObject Search(ApiRequest request)
        {
            return request.State.Snapshot(Other(request, (int)request.Packet["playerId"]));
        }

        /// <summary>
        /// friend-api?cmd=friend-request (PlayerFriendRequestPacket) -> PlayerFriendResultPacket: the caller joins the
        /// other player's requests.
        /// </summary>
        public static JObject Request(ApiRequest request)
        {
            var player = request.Player;
            var other = Other(request, (int)request.Packet["playerId"]);
            int id = Id(player);
            if (other == player) throw new ApiError(310, 0, "a request to oneself");
            if (Ids(other, "friendRequestIds").Contains(id) || Ids(other, "friendIds").Contains(id)) throw new ApiError(312, 0, "already asked");
            if (Full(player) || Full(other)) throw new ApiError(311, 0, "friend list full");
            List(other, "friendRequestIds").Add(id);
            return Result(request, player);
        }

        /// <summary>
        /// friend-api?cmd=friend-approve (PlayerFriendApprovePacket) -> PlayerFriendResultPacket: APPROVE moves each
        /// listed request into both players' friend lists, DENY drops it.
        /// </summary>
        public static JObject Approve(ApiRequest request)
        {
            var player = request.Player;
            string code = (string)request.Packet["friendRequestApproveCode"];
            if (code != "APPROVE" && code != "DENY") throw new ApiError(400, 1, "approve code " + code);
            var requests = List(player, "friendRequestIds");
            foreach (int id in request.Packet["playerIdList"].Select(t => (int)t))
            {
                var asked = requests.FirstOrDefault(t => (int)t == id);
                if (asked == null) throw new ApiError(313, 0, "no request of player " + id);
                var other = Other(request, id);
                if (code == "APPROVE" && (Full(player) || Full(other))) throw new ApiError(311, 0, "friend list full");
                asked.Remove();
                if (code == "DENY") continue;
                List(player, "friendIds").Add(id);
                List(other, "friendIds").Add(Id(player));
            }
            return Result(request, player);
        }

        /// <summary>
        /// friend-api?cmd=friend-delete (PlayerFriendDeletePacket) -> PlayerFriendPacket: the friend leaves both lists.
        /// </summary>
        public static JObject Delete(ApiRequest request)
        {
            var player = request.Player;
            var other = Other(request, (int)request.Packet["playerId"]);
            var friend = List(player, "friendIds").FirstOrDefault(t => (int)t == Id(other));
            if (friend == null) throw new ApiError(313, 0, "not a friend");
            friend.Remove();
            foreach (var back in List(other, "friendIds").Where(t => (int)t == Id(player)).ToList()) back.Remove();
            return request.State.FriendPacket(player);
        }

        /// <summary>
        /// system-api?cmd=invite-code-search (InviteCodeSearchPacket) -> PlayerSnapshotPacket of the player whose
        /// profile has that invite code.
        /// </summary>
        public static JObject InviteCodeSearch(ApiRequest request)
        {
            string code = (string)request.Packet["inviteCode"];
            var player = request.State.Players.FirstOrDefault(p => string.Equals((string)p["playerProfilePacket"]["inviteCode"], code, StringComparison.OrdinalIgnoreCase));
            if (player == null) throw new ApiError(313, 0, "no player with invite code " + code);
            return request.State.Snapshot(player);
        }

        private static JObject Other(ApiRequest request, int playerId)
        {
            var other = request.State.Player(playerId);
            if (other == null) throw new ApiError(313, 0, "no player " + playerId);
            return other;
        }

        private static int Id(JObject player)
        {
            return (int)player["playerProfilePacket"]["playerId"];
        }

        /// <summary>
        /// The player's list, put in its state when the files leave it out.
        /// </summary>
        private static JArray List(JObject player, string name)
        {
            if (!(player[name] is JArray)) player[name] = new JArray();
            return (JArray)player[name];
        }

        private static int[] Ids(JObject player, string name)
        {
            return List(player, name).Select(t => (int)t).ToArray();
        }

        private static bool Full(JObject player)
        {
            return List(player, "friendIds").Count >= (int)player["playerStatusPacket"]["maxFriend"];
        }

        /// <summary>
        /// PlayerFriendResultPacket: the friends and requests, and the missions as login sends them.
        /// </summary>
        private static JObject Result(ApiRequest request, JObject player)
        {
            var schedules = ServerState.List(request.State.GameData, "missionSchedulePacketList");
            var missions = new JArray(ServerState.List(player, "playerMissionPacketList").Select(m =>
            {
                var mission = (JObject)m.DeepClone();
                mission["missionScheduleData"] = schedules.FirstOrDefault(s => (int)s["missionId"] == (int)m["missionId"]);
                return mission;
            }));
            return new JObject
            {
                ["playerFriendPacket"] = request.State.FriendPacket(player),
                ["playerMissionPacketList"] = missions,
                ["dailyPlayerTermMissionPacketList"] = new JArray(),
                ["weeklyPlayerTermMissionPacketList"] = new JArray(),
                ["seasonPlayerTermMissionPacketList"] = new JArray(),
            };
        }
    }
}
