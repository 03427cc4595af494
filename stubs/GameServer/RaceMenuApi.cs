// Stand-in for the game server: the race menus' cmds (a race series and its races, the last entry team, tournaments by code, team edit).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class RaceMenuApi
    {
        /// <summary>
        /// race-api?cmd=last-entry-team-info&amp;race-series-id= -> RaceSeriesLastEntryTeamPacket: the team that the player
        /// last entered in the series (the player's lastEntryTeamList); none answers an error.
        /// </summary>
        public static JObject LastEntryTeamInfo(ApiRequest request)
        {
            int raceSeriesId;
            int.TryParse(request.Query["race-series-id"], out raceSeriesId);
            var team = ServerState.List(request.Player, "lastEntryTeamList").FirstOrDefault(t => (int)t["raceSeriesId"] == raceSeriesId);
            if (team == null) throw new ApiError(400, 0, "no team entered in race series " + raceSeriesId);
            return new JObject { ["monsterTeamEntityList"] = team["monsterTeamEntityList"] };
        }

        /// <summary>
        /// race-api?cmd=race-series-start (RaceSeriesStartPacket) -> RaceSeriesStartResultPacket: a race series of an open
        /// stage for the player's team (one with a leader) and a helper of another player (extraMemberPlayerId) or none. The
        /// player pays the series' stamina (half in a HALF_STAMINA campaign), the stamina that recovered since
        /// lastStaminaDate included; too little refuses the series. The series is the player's raceSeries: the result
        /// packet (start), the stage, the team as it runs (team), the round (from 0), the rounds' results and boxes. The
        /// team entered is its player's last entry team of the series.
        /// </summary>
        public static JObject RaceSeriesStart(ApiRequest request)
        {
            var state = request.State;
            var player = request.Player;
            int raceSeriesId = (int)request.Packet["raceSeriesId"];
            var schedule = StageSchedule(state, raceSeriesId);
            if (schedule == null) throw new ApiError(400, 0, "no race series " + raceSeriesId);
            if ((DateTime)schedule["schedulePacket"]["startDate"] > request.Now) throw new ApiError(400, 0, "the stage has not opened yet");
            var stage = schedule["stagePacket"];
            var series = stage["raceSeriesPacketList"].First(r => (int)r["raceSeriesId"] == raceSeriesId);
            int playerId = (int)player["playerProfilePacket"]["playerId"];
            var entry = ServerState.List(request.Packet, "raceSeriesStartTeamPacketList").FirstOrDefault(e => (int)e["playerId"] == playerId);
            if (entry == null) throw new ApiError(400, 0, "the player has no team in the entry");
            var team = Team(player, (int)entry["teamId"]);
            if (team == null || (long)team["playerMonsterMuidList"][0] == -1) throw new ApiError(400, 0, "the team has no leader");
            int helperId = (int)entry["extraMemberPlayerId"];
            if (helperId > 0 && (helperId == playerId || state.Player(helperId) == null)) throw new ApiError(400, 0, "no helper " + helperId);
            bool half = ServerState.List((JObject)schedule, "campaignPackets").Any(c => (string)c["campaignTypeCode"] == "HALF_STAMINA"
                && (DateTime)c["schedulePacket"]["startDate"] <= request.Now && request.Now <= (DateTime)c["schedulePacket"]["endDate"]);
            int cost = half ? (int)series["staminaCost"] / 2 : (int)series["staminaCost"];
            var status = (JObject)player["playerStatusPacket"];
            int stamina = Stamina(state, player, request.Now);
            if (stamina < cost) throw new ApiError(310, 0, "スタミナが足りません");
            status["lastStaminaDate"] = stamina >= (int)status["maxStamina"] ? request.Now
                : LastStaminaDate(status, request.Now).AddSeconds((stamina - (int)status["nowStamina"]) * RecoverySeconds(state));
            status["nowStamina"] = stamina - cost;
            var start = new JObject
            {
                ["rsuid"] = raceSeriesId + "-" + playerId + "-" + request.Now.ToString("yyyyMMddHHmmss"),
                ["raceSeriesId"] = raceSeriesId,
                ["stageName"] = stage["stageName"],
                ["raceSeriesName"] = series["raceSeriesName"],
                ["allRoundNum"] = series["allRoundNum"],
                ["isFriend"] = request.Packet["isFriend"] ?? false,
                ["noContinue"] = stage["noContinue"] ?? false,
                ["playTypeCode"] = series["playTypeCode"],
            };
            // a multi race's host opens the series for every entry, each team in its own lane
            var entries = ServerState.List(request.Packet, "raceSeriesStartTeamPacketList").ToList();
            foreach (var e in entries.Where(e => state.Player((int)e["playerId"]) != null))
            {
                var racer = state.Player((int)e["playerId"]);
                var lined = RaceTeam(state, racer, (int)e["teamId"], (int)e["extraMemberPlayerId"]);
                lined["courseLaneCode"] = "LANE_" + (entries.IndexOf(e) + 1);
                lined["raceGroupCode"] = "GROUP_" + (entries.IndexOf(e) + 1);
                racer["raceSeries"] = new JObject
                {
                    ["start"] = start.DeepClone(), ["stageId"] = stage["stageId"], ["team"] = lined,
                    ["round"] = 0, ["results"] = new JArray(), ["boxes"] = new JArray(),
                };
                SaveLastEntryTeam(racer, raceSeriesId, lined);
            }
            return start;
        }

        /// <summary>
        /// The team entered (its own monsters, the helper not) is the player's last entry team of the series
        /// (lastEntryTeamList, last-entry-team-info), and the series' record says so (isSavedLastEntryTeam).
        /// </summary>
        private static void SaveLastEntryTeam(JObject player, int raceSeriesId, JObject team)
        {
            if (player["lastEntryTeamList"] == null) player["lastEntryTeamList"] = new JArray();
            var teams = (JArray)player["lastEntryTeamList"];
            teams.Where(t => (int)t["raceSeriesId"] == raceSeriesId).ToList().ForEach(t => t.Remove());
            teams.Add(new JObject
            {
                ["raceSeriesId"] = raceSeriesId,
                ["monsterTeamEntityList"] = new JArray(team["raceMonsterPacketList"].Where(m => (string)m["teamMemberCode"] != "EXTRA_MEMBER")
                    .Select(m => new JObject { ["muid"] = m["muid"], ["monsterId"] = m["monsterId"], ["teamMemberCode"] = m["teamMemberCode"] })),
            });
            var record = ServerState.List(player, "playerStageRecordPacketList").SelectMany(s => ServerState.List((JObject)s, "playerRaceSeriesRecordPacketList"))
                .FirstOrDefault(r => (int)r["raceSeriesId"] == raceSeriesId);
            if (record != null) record["isSavedLastEntryTeam"] = true;
        }

        /// <summary>
        /// race-api?cmd=friend-match-enter (RaceFriendMatchEnterPacket) -> RaceFriendMatchEnterResultPacket: the friend
        /// match that a player holds under the code (its friendMatch, an enter result packet); a code that no held match
        /// has is refused.
        /// </summary>
        public static JObject FriendMatchEnter(ApiRequest request)
        {
            return HeldMatch(request, "friendMatch", "friendMatchCode");
        }

        /// <summary>
        /// race-api?cmd=party-match-enter (RacePartyMatchEnterPacket) by code -> RacePartyMatchEnterResultPacket: the party
        /// that a player holds under the code (its partyMatch); a code that no held party has is refused.
        /// </summary>
        public static JObject PartyMatchEnter(ApiRequest request)
        {
            return HeldMatch(request, "partyMatch", "partyMatchCode");
        }

        private static JObject HeldMatch(ApiRequest request, string match, string codeName)
        {
            string code = (string)request.Packet[codeName];
            var holder = request.State.Players.FirstOrDefault(p => p[match] != null && (string)p[match][codeName] == code);
            if (holder == null) throw new ApiError(320, 0, "コード " + code + " の大会はありません");
            return (JObject)holder[match];
        }

        /// <summary>The stage schedule that holds the race series, null if none.</summary>
        private static JToken StageSchedule(ServerState state, int raceSeriesId)
        {
            return ServerState.List(state.GameData, "stageSchedulePacketList").FirstOrDefault(s =>
                s["stagePacket"]["raceSeriesPacketList"].Any(r => (int)r["raceSeriesId"] == raceSeriesId));
        }

        private static JToken Team(JObject player, int teamId)
        {
            return ServerState.List(player, "teamPacketList").FirstOrDefault(t => (int)t["monsterTeamId"] == teamId);
        }

        private static int RecoverySeconds(ServerState state)
        {
            return (int)state.Master["m8"]["p1"];
        }

        /// <summary>The player's stamina now: nowStamina and one a staminaRecoverySeconds since lastStaminaDate, up to the max.</summary>
        private static int Stamina(ServerState state, JObject player, DateTime now)
        {
            var status = player["playerStatusPacket"];
            int stamina = (int)status["nowStamina"], max = (int)status["maxStamina"];
            if (stamina >= max) return stamina;
            int recovered = (int)((now - LastStaminaDate(status, now)).TotalSeconds / RecoverySeconds(state));
            return Math.Min(max, stamina + recovered);
        }

        private static DateTime LastStaminaDate(JToken status, DateTime now)
        {
            return status["lastStaminaDate"] == null ? now : (DateTime)status["lastStaminaDate"];
        }

        /// <summary>RaceTeamPacket of the player's team in lane 1: its monsters (leader first), then the helper's.</summary>
        private static JObject RaceTeam(ServerState state, JObject player, int teamId, int helperId)
        {
            var box = ServerState.List(player, "playerMonsterPacketList");
            var muids = Team(player, teamId)["playerMonsterMuidList"].Select(m => (long)m).ToList();
            var monsters = new JArray();
            for (int i = 0; i < muids.Count; i++)
            {
                var m = box.FirstOrDefault(x => (long)x["muid"] == muids[i]);
                if (m != null) monsters.Add(RaceMonster(state, i, muids[i], (int)m["monsterId"], (int)m["level"], (int)m["actionSkillLevel"], (int)m["dashLevel"]));
            }
            var helper = helperId > 0 ? state.Player(helperId) : null;
            var snapshot = helper == null ? null : state.Snapshot(helper)["playerMonsterSnapshot"] as JObject;
            if (snapshot != null)
                monsters.Add(RaceMonster(state, 4, (long)snapshot["muid"], (int)snapshot["monsterId"], (int)snapshot["level"], (int)snapshot["actionSkillLevel"], (int)snapshot["dashLevel"]));
            var profile = player["playerProfilePacket"];
            return new JObject
            {
                ["playerId"] = profile["playerId"], ["teamId"] = teamId, ["playerName"] = profile["playerName"], ["courseLaneCode"] = "LANE_1",
                ["startDashLevel"] = monsters[0]["dashLevel"], ["niceTouchLevel"] = 1, ["raceGroupCode"] = "GROUP_1", ["raceMonsterPacketList"] = monsters,
            };
        }

        /// <summary>RaceMonsterPacket: member (0 leader, 1-3 members, 4 the helper), full stamina of its level.</summary>
        private static JObject RaceMonster(ServerState state, int member, long muid, int monsterId, int level, int actionSkillLevel, int dashLevel)
        {
            var master = ServerState.List(state.Master, "m0").First(m => (int)m["p0"] == monsterId);
            var staminas = (JArray)master["l1"];
            return new JObject
            {
                ["teamMemberCode"] = member == 0 ? "LEADER" : member == 4 ? "EXTRA_MEMBER" : "MEMBER_" + member,
                ["muid"] = muid, ["monsterId"] = monsterId, ["level"] = level, ["speedPowerUp"] = 0, ["staminaPowerUp"] = 0,
                ["actionSkillLevel"] = actionSkillLevel, ["dashLevel"] = dashLevel,
                ["stamina"] = staminas[Math.Min(level, staminas.Count) - 1], ["skillGauge"] = 0,
            };
        }
    }
}
