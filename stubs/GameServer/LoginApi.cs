// Stand-in for the game server: login-api (game data, login) and master-data-api.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class LoginApi
    {
        /// <summary>
        /// login-api?cmd=game-data -> GameDataPacket: the schedules that have not ended, stages grouped by play and stage type,
        /// gachas by gacha type. With type=master: the MasterDataPacket.
        /// </summary>
        public static JObject GameData(ApiRequest request)
        {
            if (request.Query["type"] == "master") return Master(request);
            var data = (JObject)request.State.GameData.DeepClone();
            foreach (var list in data.Properties().Select(p => p.Value).OfType<JArray>())
            {
                foreach (var ended in list.Where(s => Ended(s, request.Now)).ToList()) ended.Remove();
            }
            var stages = (JArray)data["stageSchedulePacketList"];
            var gachas = (JArray)data["gachaSchedulePacketList"];
            data.Remove("stageSchedulePacketList");
            data.Remove("gachaSchedulePacketList");
            Func<string, string, JArray> stageList = (play, type) => new JArray(stages.Where(s =>
                (string)s["stagePacket"]["playTypeCode"] == play && (string)s["stagePacket"]["stageTypeCode"] == type));
            Func<string, JObject> mode = play => new JObject
            {
                ["normalStageSchedulePacketList"] = stageList(play, "NORMAL"),
                ["eventStageSchedulePacketList"] = stageList(play, "EVENT"),
            };
            Func<string, JArray> gachaList = type => new JArray(gachas.Where(g => (string)g["gachaTypeCode"] == type));
            data["allStageSchedulePacket"] = new JObject
            {
                ["singlePlayStageSchedulePacket"] = mode("SINGLE"),
                ["multiPlayStageSchedulePacket"] = mode("MULTI"),
                ["partyPlayStageSchedulePacket"] = mode("PARTY"),
            };
            data["allGachaSchedulePacket"] = new JObject
            {
                ["normalGachaSchedulePacketList"] = gachaList("NORMAL"),
                ["premierGachaSchedulePacketList"] = gachaList("PREMIER"),
                ["eventGachaSchedulePacketList"] = gachaList("EVENT"),
            };
            return data;
        }

        private static bool Ended(JToken schedule, DateTime now)
        {
            var end = schedule["schedulePacket"] != null ? schedule["schedulePacket"]["endDate"] : schedule["endDate"];
            return end != null && (DateTime)end < now;
        }

        /// <summary>
        /// master-data-api?cmd=master&amp;type=all, login-api?cmd=game-data&amp;type=master -> MasterDataPacket.
        /// </summary>
        public static JObject Master(ApiRequest request)
        {
            return (JObject)request.State.Master.DeepClone();
        }

        /// <summary>
        /// login-api?cmd=login -> LoginPacket of the calling player, whose last access it stamps. An unknown one answers
        /// error 300 at level 0, on which the client goes to registration.
        /// </summary>
        public static JObject Login(ApiRequest request)
        {
            var player = request.FindPlayer();
            if (player == null) throw new ApiError(300, 0, "not registered");
            return Login(request, player);
        }

        /// <summary>
        /// The LoginPacket of a player. The first login since the day's change (4:00) carries the login bonus of
        /// server.json and gives its present; a season result waiting in the player's state is sent once.
        /// </summary>
        public static JObject Login(ApiRequest request, JObject player)
        {
            var state = request.State;
            DateTime dayStart = request.Now.AddHours(-4).Date.AddHours(4);
            bool firstLoginInDay = (DateTime)player["lastAccessDate"] < dayStart;
            player["lastAccessDate"] = request.Now;
            if (firstLoginInDay) Rewards.Grant(player, state.LoginBonus["present"]);
            var seasonResult = player["seasonResultPacket"];
            player.Remove("seasonResultPacket");
            int playerId = (int)player["playerProfilePacket"]["playerId"];
            var friendIds = ServerState.List(player, "friendIds").Select(id => (int)id).ToList();
            var extraMembers = new JArray(state.Players.Where(p => p != player)
                .OrderBy(p => friendIds.Contains((int)p["playerProfilePacket"]["playerId"]) ? 0 : 1)
                .Select(p => new JObject
                {
                    ["extraMemberTypeCode"] = friendIds.Contains((int)p["playerProfilePacket"]["playerId"]) ? "FRIEND" : "NORMAL_PLAYER",
                    ["playerSnapshotPacket"] = state.Snapshot(p),
                }));
            return new JObject
            {
                ["nowDate"] = request.Now,
                ["crystalEntity"] = player["crystalEntity"],
                ["playerProfilePacket"] = player["playerProfilePacket"],
                ["playerPacket"] = PlayerPacket(state, player),
                ["playerExtraMemberResultPacket"] = new JObject { ["playerExtraMemberPacketList"] = extraMembers },
                ["raceReturnStatusPacket"] = player["raceReturnStatusPacket"] ?? new JObject { ["raceReturnStatusCode"] = "NONE" },
                ["playerFriendPacket"] = state.FriendPacket(player),
                ["playerStageRecordPacketList"] = ServerState.List(player, "playerStageRecordPacketList"),
                ["mailPacketList"] = new JArray(ServerState.List(player, "mailPacketList").Where(m => (string)m["mailStatusCode"] != "DELETE")),
                ["playerLoginBonusPacket"] = new JObject
                {
                    ["isFirstLoginInDay"] = firstLoginInDay,
                    ["playerLoginBonusDetailPacket"] = firstLoginInDay ? state.LoginBonus : null,
                },
                ["seasonResultPacket"] = seasonResult,
                ["allPlayerBeastiaryPacket"] = ServerState.Beastiary(player),
                ["playerMedalExtensionPacket"] = new JObject { ["playerMedalExtensionPacketList"] = ShopApi.MedalLevels(state, player) },
                ["parentPlayerId"] = player["parentPlayerId"] ?? -1,
                ["inviteNum"] = state.Players.Count(p => (int?)p["parentPlayerId"] == playerId),
                ["playerGachaPacketList"] = ServerState.List(player, "playerGachaPacketList"),
            };
        }

        /// <summary>
        /// The PlayerPacket of a player: status, teams, monsters, goods, items, missions (with their schedule) and the
        /// daily, weekly and season term missions.
        /// </summary>
        public static JObject PlayerPacket(ServerState state, JObject player)
        {
            var monsters = ServerState.List(player, "playerMonsterPacketList");
            var status = (JObject)player["playerStatusPacket"].DeepClone();
            status["totalMonsterCount"] = monsters.Count;
            var missionSchedules = ServerState.List(state.GameData, "missionSchedulePacketList");
            var missions = new JArray(ServerState.List(player, "playerMissionPacketList").Select(m =>
            {
                var mission = (JObject)m.DeepClone();
                mission["missionScheduleData"] = missionSchedules.FirstOrDefault(s => (int)s["missionId"] == (int)m["missionId"]);
                return mission;
            }));
            return new JObject
            {
                ["playerStatusPacket"] = status,
                ["teamPacketList"] = ServerState.List(player, "teamPacketList"),
                ["playerMonsterPacketList"] = monsters,
                ["evolutionGoodsPacketList"] = ServerState.List(player, "evolutionGoodsPacketList"),
                ["playerItemPacketList"] = ServerState.List(player, "playerItemPacketList"),
                ["playerMissionPacketList"] = missions,
                ["dailyPlayerTermMissionPacketList"] = ServerState.List(player, "dailyPlayerTermMissionPacketList"),
                ["weeklyPlayerTermMissionPacketList"] = ServerState.List(player, "weeklyPlayerTermMissionPacketList"),
                ["seasonPlayerTermMissionPacketList"] = ServerState.List(player, "seasonPlayerTermMissionPacketList"),
            };
        }
    }
}
