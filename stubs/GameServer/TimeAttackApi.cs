// Stand-in for the game server: time-attack-api (a time attack's rank rewards, its ranking by pages).
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class TimeAttackApi
    {
        /// <summary>
        /// time-attack-api?cmd=info&amp;time-attack-id=N -> TimeAttackInfoPacket: the rank rewards of time-attack.json, each
        /// reward as a TimeAttackRewardEntity (param in JSON text). An unknown time attack answers an error.
        /// </summary>
        public static JObject Info(ApiRequest request)
        {
            int timeAttackId;
            int.TryParse(request.Query["time-attack-id"], out timeAttackId);
            var timeAttack = TimeAttack(request, timeAttackId);
            return new JObject
            {
                ["timeAttackId"] = timeAttack["timeAttackId"],
                ["timeAttackRewardPacketList"] = new JArray(timeAttack["rewards"].Select(r => new JObject
                {
                    ["minRank"] = r["minRank"],
                    ["maxRank"] = r["maxRank"],
                    ["timeAttackRewardEntityList"] = new JArray(r["rewards"].Select(Rewards.Entity)),
                })),
            };
        }

        /// <summary>
        /// time-attack-api?cmd=ranking (TimeAttackRankingRequestPacket {timeAttackId, startIndex, endIndex}) ->
        /// TimeAttackRankingResponsePacket: the records of the time attack's race series, the players' best (their stage
        /// records) with the other runners of time-attack.json, fastest first (equal times share a rank); the page
        /// startIndex..endIndex (rankOrder, from 0), the entry count, the caller's own entry and the ranking's update date.
        /// </summary>
        public static JObject Ranking(ApiRequest request)
        {
            var caller = request.Player;
            var timeAttack = TimeAttack(request, (int)request.Packet["timeAttackId"]);
            var master = ServerState.List(request.State.Master, "m14").First(m => (int)m["timeAttackId"] == (int)timeAttack["timeAttackId"]);
            int raceSeriesId = (int)master["raceSeriesId"];
            var players = request.State.Players.Select(p => new
            {
                player = p,
                record = ServerState.List(p, "playerStageRecordPacketList").SelectMany(s => ServerState.List((JObject)s, "playerRaceSeriesRecordPacketList"))
                    .Where(r => (int)r["raceSeriesId"] == raceSeriesId && (bool?)r["clearFlag"] != false).Select(r => (float?)r["raceRecord"]).Min(),
            }).Where(p => p.record != null).Select(p => new JObject
            {
                ["oldRank"] = -1,
                ["playerId"] = p.player["playerProfilePacket"]["playerId"],
                ["playerName"] = p.player["playerProfilePacket"]["playerName"],
                ["raceSeriesRecord"] = p.record,
                ["teamMember"] = TeamOf(p.player),
            });
            var others = timeAttack["records"].Select(r => new JObject
            {
                ["oldRank"] = r["oldRank"] ?? -1,
                ["playerId"] = r["playerId"],
                ["playerName"] = r["playerName"],
                ["raceSeriesRecord"] = r["raceSeriesRecord"],
                ["teamMember"] = TeamText(r["team"].Select((monsterId, i) => Snapshot(i, -1, new JObject { ["monsterId"] = monsterId, ["level"] = 1 }))),
            });
            var ranking = players.Concat(others).OrderBy(r => (float)r["raceSeriesRecord"]).ToList();
            for (int i = 0; i < ranking.Count; i++)
            {
                ranking[i]["rankOrder"] = i;
                ranking[i]["rank"] = 1 + ranking.Count(r => (float)r["raceSeriesRecord"] < (float)ranking[i]["raceSeriesRecord"]);
            }
            int start = System.Math.Max(0, (int)request.Packet["startIndex"]);
            int end = System.Math.Min(ranking.Count - 1, (int)request.Packet["endIndex"]);
            return new JObject
            {
                ["timeAttackId"] = timeAttack["timeAttackId"],
                ["startIndex"] = start,
                ["endIndex"] = end,
                ["entryCount"] = ranking.Count,
                ["myTimeAttackRankingPacket"] = ranking.FirstOrDefault(r => (int)r["playerId"] == (int)caller["playerProfilePacket"]["playerId"]),
                ["timeAttackRankingPacketList"] = new JArray(ranking.Skip(start).Take(end - start + 1)),
                ["updateDate"] = timeAttack["updateDate"],
            };
        }

        private static JObject TimeAttack(ApiRequest request, int timeAttackId)
        {
            return request.State.TimeAttacks.FirstOrDefault(t => (int)t["timeAttackId"] == timeAttackId) as JObject
                ?? throw new ApiError(400, 1, "no time attack " + timeAttackId);
        }

        /// <summary>
        /// The player's current team as the ranking shows it.
        /// </summary>
        private static string TeamOf(JObject player)
        {
            var team = ServerState.List(player, "teamPacketList").First(t => (int)t["monsterTeamId"] == (int)player["playerStatusPacket"]["monsterTeamId"]);
            var monsters = ServerState.List(player, "playerMonsterPacketList");
            return TeamText(team["playerMonsterMuidList"].Select((muid, i) => new { i, monster = monsters.FirstOrDefault(m => (long)m["muid"] == (long)muid) })
                .Where(x => x.monster != null).Select(x => Snapshot(x.i, (long)x.monster["muid"], x.monster)));
        }

        private static string TeamText(System.Collections.Generic.IEnumerable<JObject> snapshots)
        {
            return new JObject { ["playerMonsterTeamSnapshotList"] = new JArray(snapshots) }.ToString(Formatting.None);
        }

        /// <summary>
        /// PlayerTeamMonsterSnapshot of a team slot (0: LEADER, then MEMBER_1 ...).
        /// </summary>
        private static JObject Snapshot(int slot, long muid, JToken monster)
        {
            string[] members = { "LEADER", "MEMBER_1", "MEMBER_2", "MEMBER_3" };
            var snapshot = new JObject { ["teamMemberCode"] = members[slot], ["muid"] = muid };
            foreach (var name in new[] { "monsterId", "level", "speedPowerUp", "staminaPowerUp", "actionSkillLevel", "dash", "dashLevel" })
                snapshot[name] = monster[name] ?? 0;
            return snapshot;
        }
    }
}
