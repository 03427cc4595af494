// Stand-in for the game server: regist-api (registration data, registration).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class RegistApi
    {
        /// <summary>
        /// regist-api?cmd=regist-data -> PlayerRegistDataPacket: the starter monsters (server.json "starterMonsterIds") from the
        /// master, the master, a tutorial stage per starter attribute (a single-play stage of it) and the URLs.
        /// </summary>
        public static JObject RegistData(ApiRequest request)
        {
            var state = request.State;
            var leaders = new JArray(ServerState.List(state.Master, "m0").Where(m => state.StarterMonsterIds.Contains((int)m["p0"])));
            var stages = ServerState.List(state.GameData, "stageSchedulePacketList").Select(s => s["stagePacket"]).ToList();
            return new JObject
            {
                ["leaderMonsterMasterPacketList"] = leaders,
                ["masterDataPacket"] = state.Master,
                ["tutorialStagePacketList"] = new JArray(leaders.Select(m => (string)m["p6"]).Distinct().Select(attribute => new JObject
                {
                    ["attributeTypeCode"] = attribute,
                    ["stagePacket"] = stages.FirstOrDefault(s => (string)s["attributeTypeCode"] == attribute && (string)s["playTypeCode"] == "SINGLE") ?? stages.First(),
                })),
                ["urlPacket"] = state.GameData["urlPacket"],
            };
        }

        /// <summary>
        /// regist-api?cmd=regist (PlayerRegistPacket) -> PlayerRegistResultPacket: a new player of this device (uid header) with the
        /// chosen starter in a one-monster team; the tutorial is still to run. A registered device, a name refused by
        /// system-api?cmd=validate or a monster that is no starter answers an error.
        /// </summary>
        public static JObject Regist(ApiRequest request)
        {
            var state = request.State;
            string uid = request.Headers["uid"];
            if (string.IsNullOrEmpty(uid) || state.Players.Any(p => (string)p["uid"] == uid)) throw new ApiError(301, 0, "device already registered");
            string name = (string)request.Packet["playerName"];
            SystemApi.CheckWord(name);
            int monsterId = (int)request.Packet["monsterId"];
            if (!state.StarterMonsterIds.Contains(monsterId)) throw new ApiError(400, 0, "not a starter monster " + monsterId);
            int playerId = state.Players.Max(p => (int)p["playerProfilePacket"]["playerId"]) + 1;
            var player = new JObject
            {
                ["uid"] = uid,
                ["lastAccessDate"] = request.Now,
                ["parentPlayerId"] = -1,
                ["crystalEntity"] = new JObject { ["freeCrystal"] = 0, ["chargeCrystal"] = 0 },
                ["playerProfilePacket"] = new JObject
                {
                    ["playerId"] = playerId,
                    ["accountStatusCode"] = "ACTIVE",
                    ["playerName"] = name,
                    ["entryDate"] = request.Now,
                    ["inviteCode"] = playerId.ToString("X8"),
                },
                ["playerStatusPacket"] = new JObject
                {
                    ["playerId"] = playerId, ["level"] = 1, ["totalExp"] = 0, ["levelStartExp"] = 0, ["levelUpExp"] = 100,
                    ["honorPoint"] = 0, ["PlayerSubRankCode"] = "BRONZE_C", ["nowStamina"] = 20, ["maxStamina"] = 20,
                    ["maxFriend"] = 20, ["monsterTeamId"] = 0, ["monsterBoxSize"] = 30, ["gachaPoint"] = 0, ["gold"] = 0,
                    ["medal"] = 0, ["lastStaminaDate"] = request.Now, ["tutorialStatusCode"] = "INVALID", ["freeGacha"] = true,
                },
                ["teamPacketList"] = new JArray(new JObject
                {
                    ["monsterTeamId"] = 0, ["monsterTeamName"] = "1", ["playerMonsterMuidList"] = new JArray(1L, -1L, -1L, -1L),
                }),
                ["playerMonsterPacketList"] = new JArray(new JObject
                {
                    ["slotId"] = 1, ["monsterBoxLicenseCode"] = "NORMAL", ["monsterStatusCode"] = "SET", ["muid"] = 1L,
                    ["monsterId"] = monsterId, ["exp"] = 0, ["level"] = 1, ["actionSkillLevel"] = 1, ["dash"] = 0, ["dashLevel"] = 1,
                }),
            };
            state.Players.Add(player);
            var login = LoginApi.Login(request, player);
            return new JObject { ["playerProfilePacket"] = login["playerProfilePacket"], ["playerPacket"] = login["playerPacket"] };
        }
    }
}
