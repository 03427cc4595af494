// Stand-in for the game server: race-api.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// A player's race series is kept in its state as "raceSeries" (race-series-start, RaceMenuApi): the start packet
    /// (start), the team (team), the current round (round, from 0), the race packet of that round (race), the end result
    /// of each round (results) and the reward boxes held (boxes). While a round has started and the series is open, login
    /// tells raceReturnStatusPacket.
    /// </summary>
    public static class RaceApi
    {
        /// <summary>
        /// race-api?cmd=race-start (RaceStartPacket) -> RacePacket: the series' current round (again after a failed one),
        /// run by the player's team (raceSeries, as race-series-start opened it) against the NPC teams of race.json (none in
        /// the tutorial race), on the series' course of race.json (else server.json's course); a tutorial's while the
        /// player's tutorial runs, on server.json's course (long enough for every lesson of the tutorial race).
        /// </summary>
        public static JObject RaceStart(ApiRequest request)
        {
            var player = request.Player;
            var open = OpenSeries(player, (string)request.Packet["rsuid"]);
            var race = RaceJson(request.State);
            var start = (JObject)open["start"];
            int raceSeriesId = (int)start["raceSeriesId"];
            var course = (string)player["playerStatusPacket"]["tutorialStatusCode"] == "COMPLETE" ? (JObject)race["courses"][raceSeriesId.ToString()] : null;
            var stage = Stages(request.State).First(st => Series(st).Any(r => (int)r["raceSeriesId"] == raceSeriesId));
            // a multi race's host starts it for every active player whose series it opened (race-series-start)
            var racers = ServerState.List(request.Packet, "activePlayerIdList").Select(id => request.State.Player((int)id))
                .Where(p => p != null && p != player && p["raceSeries"] != null && (string)p["raceSeries"]["start"]["rsuid"] == (string)start["rsuid"]).ToList();
            var teams = new JArray(new JToken[] { open }.Concat(racers.Select(p => p["raceSeries"])).Select(o => o["team"].DeepClone()));
            int lane = teams.Count;
            bool tutorial = (bool?)stage["tutorialStage"] == true || (string)player["playerStatusPacket"]["tutorialStatusCode"] != "COMPLETE";
            // the tutorial race is the new player's alone: its one starter has to win it (RaceManager.OnRaceRunningFinish)
            foreach (JObject npc in race["npcTeams"].Take(tutorial ? 0 : 4 - teams.Count))
            {
                teams.Add(new JObject
                {
                    ["playerId"] = npc["playerId"], ["teamId"] = 0, ["playerName"] = npc["playerName"],
                    ["courseLaneCode"] = "LANE_" + (++lane), ["startDashLevel"] = npc["startDashLevel"], ["niceTouchLevel"] = npc["niceTouchLevel"],
                    ["raceGroupCode"] = "GROUP_" + lane,
                    ["raceMonsterPacketList"] = new JArray(npc["monsters"].Select((m, i) => Runner(request.State, m, i == 0 ? "LEADER" : "MEMBER_" + i))),
                });
            }
            var landforms = course == null ? null : course["landformList"].Select(l => (int)l["landformId"]).Distinct().ToList();
            var checkPoints = course == null ? null : course["checkPointList"].Select(c => (int)c["checkPointId"]).Distinct().ToList();
            open["race"] = new JObject
            {
                ["raceId"] = raceSeriesId * 100 + (int)open["round"],
                ["roundId"] = open["round"],
                ["rsuid"] = start["rsuid"],
                ["ruid"] = DateTime.Now.Ticks,
                ["raceSeriesId"] = raceSeriesId,
                ["playTypeCode"] = start["playTypeCode"],
                ["raceTeamPacketList"] = teams,
                ["coursePacket"] = course == null ? request.State.Course : new JObject
                {
                    ["courseName"] = course["courseName"], ["courseText"] = course["courseText"], ["backgroundId"] = course["backgroundId"],
                    ["normalBgmId"] = course["normalBgmId"], ["endBgmId"] = course["endBgmId"],
                    ["courseLayout"] = new JObject(course.Properties().Where(p => p.Name == "landformList" || p.Name == "startPosition"
                        || p.Name == "goalPosition" || p.Name == "checkPointList" || p.Name == "numBlankLandform")),
                    ["landformMasterPacketList"] = new JArray(race["landforms"].Where(l => landforms.Contains((int)l["landformId"]))),
                    ["checkPointItemPacketList"] = new JArray(race["checkPointItems"].Where(c => checkPoints.Contains((int)c["checkPointId"]))),
                },
                ["tutorialStage"] = tutorial,
            };
            open.Remove("ended");
            StatusPackets(player, open);
            foreach (var p in new[] { player }.Concat(racers))
            {
                p["raceSeries"]["race"] = open["race"].DeepClone();
                p["raceReturnStatusPacket"] = new JObject
                {
                    ["raceReturnStatusCode"] = "EXIST", ["rsuid"] = start["rsuid"], ["ruid"] = open["race"]["ruid"],
                    ["stageName"] = start["stageName"], ["raceSeriesName"] = start["raceSeriesName"],
                };
            }
            return (JObject)open["race"];
        }

        /// <summary>
        /// race-api?cmd=race-end (RaceEndPacket) -> RaceEndResultPacket: stores the player's result of the round. Reaching
        /// the goal clears it (the clear rate and a reward box by rank, the boxes picked at check points are kept); a
        /// time-over or retire fails it, and the series waits for a continue. The last cleared round leads to the series' end.
        /// </summary>
        public static JObject RaceEnd(ApiRequest request)
        {
            var player = request.Player;
            var open = OpenSeries(player, (string)request.Packet["rsuid"]);
            int playerId = PlayerId(player);
            var results = (JArray)request.Packet["raceResultPacketList"];
            // a multi race has no continue: every team's round counts, a team that did not reach the goal ranks after
            // those that did, in lane order
            if ((string)open["start"]["playTypeCode"] == "MULTI")
            {
                int goals = results.Count(r => ((string)r["raceResultCode"]).StartsWith("RANK_"));
                foreach (var r in results.Where(r => !((string)r["raceResultCode"]).StartsWith("RANK_")).ToList()) r["raceResultCode"] = "RANK_" + ++goals;
            }
            var own = results.FirstOrDefault(r => (int)r["playerId"] == playerId);
            if (own == null) throw new ApiError(400, 1, "no result of player " + playerId);
            var drops = request.Packet["dropRewardBoxIdListMap"] as JObject;
            JObject answer = null;
            foreach (var result in new[] { own }.Concat(results.Where(r => r != own)))
            {
                // a multi race's host ends it for every player in the same series
                int id = (int)result["playerId"];
                var racer = id == playerId ? player : request.State.Player(id);
                var series = racer == null ? null : racer["raceSeries"] as JObject;
                if (series == null || (string)series["start"]["rsuid"] != (string)open["start"]["rsuid"]) continue;
                var dropped = drops == null || drops[id.ToString()] == null ? new List<int>() : drops[id.ToString()].Select(b => (int)b).ToList();
                var ended = End(request.State, series, id, results, (string)result["raceResultCode"], dropped);
                if (answer == null) answer = ended;
                else ((JArray)answer["raceEndResultDetailPacketList"]).Add(ended["raceEndResultDetailPacketList"][0].DeepClone());
            }
            return answer;
        }

        /// <summary>
        /// race-api?cmd=race-continue (RaceContinuePacket) -> RaceContinueResultPacket: spends race.json's continueCrystal
        /// (free crystals first) to run the failed round again.
        /// </summary>
        public static JObject RaceContinue(ApiRequest request)
        {
            var player = request.Player;
            var open = OpenSeries(player, (string)request.Packet["rsuid"]);
            int cost = (int)RaceJson(request.State)["continueCrystal"];
            var crystal = (JObject)player["crystalEntity"];
            int free = (int)crystal["freeCrystal"], charge = (int)crystal["chargeCrystal"];
            if (free + charge < cost) throw new ApiError(420, 0, "not enough crystals");
            crystal["freeCrystal"] = Math.Max(0, free - cost);
            crystal["chargeCrystal"] = charge - Math.Max(0, cost - free);
            open["continues"] = ((int?)open["continues"] ?? 0) + 1;
            return new JObject { ["rsuid"] = open["start"]["rsuid"], ["crystalEntity"] = crystal.DeepClone() };
        }

        /// <summary>
        /// race-api?cmd=race-series-end (RaceSeriesEndPacket) -> RaceSeriesEndResultPacket: closes a cleared series: the
        /// total time and trophy against the series' trophy times, the stage record, and the rewards: race.json's series
        /// entry (gold in the clear box, experience with level up), the trophy's box, the reward boxes held (gold by box)
        /// and a crystal for the first clear.
        /// </summary>
        public static JObject RaceSeriesEnd(ApiRequest request)
        {
            string rsuid = (string)request.Packet["rsuid"];
            var open = OpenSeries(request.Player, rsuid);
            // a multi race's host ends the series for every active player in it
            var racers = ServerState.List(request.Packet, "activePlayerIdList").Select(id => request.State.Player((int)id))
                .Where(p => p != null && p != request.Player && p["raceSeries"] != null && (string)p["raceSeries"]["start"]["rsuid"] == rsuid);
            return new JObject
            {
                ["raceSeriesEndResultDetailPacketList"] = new JArray(new[] { request.Player }.Concat(racers).Select(p => SeriesEnd(request.State, p, (JObject)p["raceSeries"]))),
            };
        }

        private static JObject SeriesEnd(ServerState state, JObject player, JObject open)
        {
            int playerId = PlayerId(player);
            var race = RaceJson(state);
            var start = (JObject)open["start"];
            int raceSeriesId = (int)start["raceSeriesId"];
            var series = Stages(state).SelectMany(Series).First(r => (int)r["raceSeriesId"] == raceSeriesId);
            var reward = race["courses"][raceSeriesId.ToString()] == null ? race["reward"] : race["courses"][raceSeriesId.ToString()]["reward"];
            var ownResults = new JArray(open["results"].Select(r => r["raceResultPacketList"].First(p => (int)p["playerId"] == playerId)));
            float total = ownResults.Sum(r => (float)r["timeRecord"]);
            // a time of 0 missed the goal (a multi round out of time): no trophy and no record; nor without trophy times
            bool goal = ownResults.All(r => (float)r["timeRecord"] > 0);
            string trophy = !goal ? "NONE" : total <= ((float?)series["goldTropyTime"] ?? 0) ? "GOLD" : total <= ((float?)series["silverTropyTime"] ?? 0) ? "SILVER"
                : total <= ((float?)series["bronzeTropyTime"] ?? 0) ? "BRONZE" : "NONE";
            var boxes = new JArray(open["boxes"].Select(b => new JObject
            {
                ["rewardBoxTypeCode"] = b, ["rewardTypeCode"] = "GOLD", ["amount"] = race["boxGold"][(string)b], ["monsterId"] = -1, ["evolutionGoodsId"] = -1,
            }));
            string trophyBox = trophy == "NONE" ? "INVALID" : trophy + "_SMALL";
            Func<string, int, JObject> box = (type, amount) => new JObject
            {
                ["rewardBoxTypeCode"] = type, ["rewardTypeCode"] = "GOLD", ["amount"] = amount, ["monsterId"] = -1, ["evolutionGoodsId"] = -1,
            };
            var clearBox = box("BRONZE_LARGE", (int)reward["gold"]);
            var trophyReward = box(trophyBox, trophyBox == "INVALID" ? 0 : (int)race["boxGold"][trophyBox]);
            var status = (JObject)player["playerStatusPacket"];
            int gold = (int)clearBox["amount"] + (int)trophyReward["amount"] + boxes.Sum(b => (int)b["amount"]);
            int exp = (int)reward["exp"];
            int oldLevel = (int)status["level"];
            status["gold"] = ((int?)status["gold"] ?? 0) + gold;
            status["totalExp"] = ((int?)status["totalExp"] ?? 0) + exp;
            var levels = race["levelExp"].Select(e => (int)e).ToList();
            int level = Math.Max(oldLevel, levels.Count(e => e <= (int)status["totalExp"]));
            status["level"] = level;
            status["levelStartExp"] = levels[Math.Min(level, levels.Count) - 1];
            status["levelUpExp"] = levels[Math.Min(level, levels.Count - 1)];
            if (level > oldLevel) status["nowStamina"] = status["maxStamina"];
            if (player["playerStageRecordPacketList"] == null) player["playerStageRecordPacketList"] = new JArray();
            var records = (JArray)player["playerStageRecordPacketList"];
            var stageRecord = records.FirstOrDefault(r => (int)r["stageId"] == (int)open["stageId"]) as JObject;
            if (stageRecord == null) records.Add(stageRecord = new JObject { ["stageId"] = open["stageId"], ["playerRaceSeriesRecordPacketList"] = new JArray() });
            stageRecord["clearFlag"] = true;
            stageRecord["entryFlag"] = true;
            var seriesRecords = (JArray)stageRecord["playerRaceSeriesRecordPacketList"];
            var record = seriesRecords.FirstOrDefault(r => (int)r["raceSeriesId"] == raceSeriesId) as JObject;
            bool firstClear = record == null || !(bool)record["clearFlag"];
            bool newRecord = goal && (record == null || (float)record["raceRecord"] <= 0 || total < (float)record["raceRecord"]);
            if (record == null) seriesRecords.Add(record = new JObject { ["raceSeriesId"] = raceSeriesId, ["raceSeriesTrophyCode"] = "NONE", ["raceRecord"] = 0f, ["isSavedLastEntryTeam"] = true });
            record["clearFlag"] = true;
            record["entryFlag"] = true;
            if (newRecord) record["raceRecord"] = total;
            if (firstClear) player["crystalEntity"]["freeCrystal"] = (int)player["crystalEntity"]["freeCrystal"] + 1;
            if (string.CompareOrdinal(trophy, "NONE") != 0 && TrophyRank(trophy) > TrophyRank((string)record["raceSeriesTrophyCode"])) record["raceSeriesTrophyCode"] = trophy;
            player.Remove("raceSeries");
            player.Remove("raceReturnStatusPacket");
            // a multi win (not among friends) adds to the player's win streak, any other rank ends it
            if ((string)start["playTypeCode"] == "MULTI" && !(bool)start["isFriend"])
                player["multiWinCount"] = (string)ownResults.Last()["raceResultCode"] == "RANK_1" ? ((int?)player["multiWinCount"] ?? 0) + 1 : 0;
            return new JObject
            {
                ["playerId"] = playerId,
                ["raceSeriesResultEntity"] = new JObject
                {
                    ["playerId"] = playerId, ["totalClearTime"] = total, ["raceResultCode"] = ownResults.Last()["raceResultCode"],
                    ["raceSeriesTrophyCode"] = trophy, ["raceResultPacketList"] = ownResults, ["rankPoint"] = 0,
                },
                ["isFinalRaceSeiresFirstClear"] = firstClear,
                ["isNewRecord"] = newRecord,
                ["isFirstGoldTrophy"] = false,
                ["rankingRaceSeriesRewardBoxPacket"] = clearBox,
                ["tropyRaceSeriesRewardBoxPacket"] = trophyReward,
                ["multiWinCount"] = (int?)player["multiWinCount"] ?? 0,
                ["rewardBoxPacketList"] = boxes,
                ["raceSeriesPlayerRewardPacket"] = new JObject
                {
                    ["gold"] = gold, ["gachaPoint"] = 0, ["exp"] = exp, ["addLevel"] = level - oldLevel, ["addExpGaugeRate"] = 0, ["honorPoint"] = 0, ["medal"] = 0,
                },
                ["playerStatusPacket"] = status.DeepClone(),
                ["playerSnapshotPacketList"] = new JArray(),
                ["raceRewardEffectEntity"] = new JObject { ["gold"] = 1f, ["exp"] = 1f, ["medal"] = 1f, ["honorPoint"] = 1f },
            };
        }

        /// <summary>
        /// race-api?cmd=race-retire (RaceRetirePacket) -> PlayerStatusPacket: the series ends as retired, with no reward.
        /// </summary>
        public static JObject RaceRetire(ApiRequest request)
        {
            var player = request.Player;
            var open = OpenSeries(player, (string)request.Packet["rsuid"]);
            if (player["retiredRaceSeries"] == null) player["retiredRaceSeries"] = new JArray();
            ((JArray)player["retiredRaceSeries"]).Add(open["start"]["rsuid"]);
            player.Remove("raceSeries");
            player.Remove("raceReturnStatusPacket");
            return (JObject)player["playerStatusPacket"].DeepClone();
        }

        /// <summary>
        /// race-api?cmd=race-return (RaceReturnPacket) -> RaceReturnResultPacket: the player's unfinished race at a restart.
        /// RETURN_RACE: back to its result (a round left running ends failed); RETIRE: the series ends as retired.
        /// </summary>
        public static JObject RaceReturn(ApiRequest request)
        {
            var player = request.Player;
            var open = player["raceSeries"] as JObject;
            player.Remove("raceReturnStatusPacket");
            if (open == null || open["race"] == null || (string)request.Packet["raceReturnCode"] != "RETURN_RACE")
            {
                if (open != null) RaceRetire(request);
                return new JObject { ["raceReturnCode"] = request.Packet["raceReturnCode"] };
            }
            int playerId = PlayerId(player);
            var ended = open["ended"] as JObject;
            if (ended == null)
            {
                var results = new JArray(open["race"]["raceTeamPacketList"].Select(t => new JObject
                {
                    ["playerId"] = t["playerId"], ["courseLaneCode"] = t["courseLaneCode"], ["timeRecord"] = 0f,
                    ["raceResultCode"] = (int)t["playerId"] == playerId ? "RETIRE" : "RANK_" + ((string)t["courseLaneCode"]).Substring(5),
                }));
                ended = End(request.State, open, playerId, results, "RETIRE", new List<int>());
            }
            return new JObject
            {
                ["raceReturnCode"] = request.Packet["raceReturnCode"],
                ["raceSeriesStartPacket"] = open["start"],
                ["racePacket"] = open["race"],
                ["raceEndResultPacket"] = ended,
            };
        }

        /// <summary>
        /// Stores a round's end for the player and answers its RaceEndResultPacket.
        /// </summary>
        private static JObject End(ServerState state, JObject open, int playerId, JArray results, string own, List<int> dropped)
        {
            var race = RaceJson(state);
            bool clear = own.StartsWith("RANK_");
            int rank = clear ? int.Parse(own.Substring(5)) : 0;
            bool last = (int)open["round"] + 1 >= (int)open["start"]["allRoundNum"];
            string box = new[] { "INVALID", "GOLD_SMALL", "SILVER_SMALL", "BRONZE_SMALL", "INVALID" }[Math.Min(rank, 4)];
            var boxes = (JArray)open["boxes"];
            var items = race["checkPointItems"].SelectMany(c => c["checkPointItemPiecePacketList"]).Select(p => p["checkPointItemPacket"]);
            foreach (int id in dropped)
            {
                var item = items.FirstOrDefault(i => (int?)i["rewardBoxId"] == id);
                if (item != null) boxes.Add(item["rewardBoxTypeCode"]);
            }
            if (clear && box != "INVALID") boxes.Add(box);
            var series = new JArray(results.Select(r => new JObject
            {
                ["playerId"] = r["playerId"], ["totalClearTime"] = r["timeRecord"], ["raceResultCode"] = r["raceResultCode"],
                ["raceSeriesTrophyCode"] = "NONE", ["raceResultPacketList"] = new JArray(r), ["rankPoint"] = 0,
            }));
            var ended = new JObject
            {
                ["raceEndResultDetailPacketList"] = new JArray(new JObject
                {
                    ["playerId"] = playerId,
                    ["raceStatusCode"] = clear ? "CLEAR" : "FAILED",
                    ["raceSeriesStatusCode"] = clear && last ? "RESULT" : "START",
                    ["raceClearRateCode"] = new[] { "NONE", "EXCELLENT", "GREAT", "GOOD", "NONE" }[Math.Min(rank, 4)],
                    ["rewardBoxTypeCode"] = box,
                    ["raceResultPacketList"] = results,
                    ["rewardBoxTypeCodeList"] = new JArray(boxes.Select(b => b.DeepClone())),
                }),
                ["beforeRaceSeriesResultEntityList"] = new JArray(),
                ["afterRaceSeriesResultEntityList"] = series,
            };
            open["ended"] = ended;
            if (clear)
            {
                ((JArray)open["results"]).Add(new JObject { ["raceResultPacketList"] = results });
                if (!last) open["round"] = (int)open["round"] + 1;
            }
            StatusPackets(null, open);
            return ended;
        }

        /// <summary>
        /// The race packet's raceStatusPacketList: the player's time so far and the reward boxes held.
        /// </summary>
        private static void StatusPackets(JObject player, JObject open)
        {
            var team = open["team"];
            open["race"]["raceStatusPacketList"] = new JArray(new JObject
            {
                ["playerId"] = team["playerId"],
                ["raceRecord"] = open["results"].Sum(r => r["raceResultPacketList"].Where(p => (int)p["playerId"] == (int)team["playerId"]).Sum(p => (float)p["timeRecord"])),
                ["rewardBoxTypeCodeList"] = new JArray(open["boxes"].Select(b => b.DeepClone())),
            });
        }

        /// <summary>
        /// A RaceMonsterPacket of a monster (muid, monsterId, level, ...), with full stamina.
        /// </summary>
        private static JObject Runner(ServerState state, JToken monster, string member)
        {
            int level = (int?)monster["level"] ?? 1;
            var master = ServerState.List(state.Master, "m0").First(m => (int)m["p0"] == (int)monster["monsterId"]);
            return new JObject
            {
                ["teamMemberCode"] = member, ["muid"] = monster["muid"] ?? -1, ["monsterId"] = monster["monsterId"], ["level"] = level,
                ["speedPowerUp"] = monster["speedPowerUp"] ?? 0f, ["staminaPowerUp"] = monster["staminaPowerUp"] ?? 0f,
                ["actionSkillLevel"] = monster["actionSkillLevel"] ?? 1, ["dashLevel"] = monster["dashLevel"] ?? 1,
                ["stamina"] = (float)master["l1"][level - 1] + ((float?)monster["staminaPowerUp"] ?? 0f), ["skillGauge"] = 0f,
            };
        }

        private static JObject OpenSeries(JObject player, string rsuid)
        {
            var open = player["raceSeries"] as JObject;
            if (open == null || (string)open["start"]["rsuid"] != rsuid) throw new ApiError(404, 1, "no open race series " + rsuid);
            return open;
        }

        private static int PlayerId(JObject player)
        {
            return (int)player["playerProfilePacket"]["playerId"];
        }

        private static int TrophyRank(string trophy)
        {
            return Array.IndexOf(new[] { "NONE", "BRONZE", "SILVER", "GOLD", "PLATINUM" }, trophy);
        }

        private static JObject RaceJson(ServerState state)
        {
            return state.Race;
        }

        private static IEnumerable<JToken> Stages(ServerState state)
        {
            return ServerState.List(state.GameData, "stageSchedulePacketList").Select(s => s["stagePacket"]);
        }

        private static IEnumerable<JToken> Series(JToken stage)
        {
            return stage["raceSeriesPacketList"] ?? new JArray();
        }
    }
}
