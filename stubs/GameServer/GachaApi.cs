// Stand-in for the game server: gacha-api (the draw).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class GachaApi
    {
        /// <summary>
        /// gacha-api?cmd=gacha (GachaPacket) -> GachaResultPacket: count draws from the schedule's monsters ("monsterIds" of
        /// its game-data entry) with a random seeded by player, gacha and the player's earlier draws of it; the price
        /// (gachaPoint, crystal or medal of the schedule, times count; free crystals go first) is taken and the monsters are
        /// added to the box. The daily free draw of a normal gacha costs nothing. A gacha not in schedule, a count not 1 to
        /// 10 or a player who cannot pay answers an error (level 0: the screen shows it).
        /// </summary>
        public static JObject Gacha(ApiRequest request)
        {
            var player = request.Player;
            int gachaId = (int)request.Packet["gachaId"], count = (int)request.Packet["count"];
            var gacha = ServerState.List(request.State.GameData, "gachaSchedulePacketList").FirstOrDefault(g => (int)g["gachaId"] == gachaId
                && (DateTime)g["startDate"] <= request.Now && request.Now <= (DateTime)g["endDate"]);
            if (gacha == null || count < 1 || count > 10) throw new ApiError(400, 0, "no gacha " + gachaId + " of " + count + " in schedule");
            var status = (JObject)player["playerStatusPacket"];
            var crystals = (JObject)player["crystalEntity"];
            if ((bool?)gacha["freeDailyGacha"] == true && (bool?)status["freeGacha"] == true && count == 1)
            {
                status["freeGacha"] = false;
            }
            else
            {
                string payment = (string)gacha["paymentTypeCode"];
                string unit = payment == "GACHA_POINT" ? "gachaPoint" : payment == "MEDAL" ? "medal" : "crystal";
                int price = count * ((int?)gacha[unit] ?? 0);
                int free = (int?)crystals["freeCrystal"] ?? 0, charge = (int?)crystals["chargeCrystal"] ?? 0;
                int have = unit == "crystal" ? free + charge : (int?)status[unit] ?? 0;
                if (have < price) throw new ApiError(410, 0, "not enough " + unit + ": " + have + " of " + price);
                if (unit != "crystal") status[unit] = have - price;
                else
                {
                    crystals["freeCrystal"] = Math.Max(free - price, 0);
                    crystals["chargeCrystal"] = charge - Math.Max(price - free, 0);
                }
            }

            var uses = (JArray)(player["playerGachaPacketList"] ?? (player["playerGachaPacketList"] = new JArray()));
            var use = uses.FirstOrDefault(u => (int)u["gachaId"] == gachaId);
            if (use == null) uses.Add(use = new JObject { ["gachaId"] = gachaId, ["useCount"] = 0 });
            var random = new Random((int)status["playerId"] * 100003 + gachaId * 101 + (int)use["useCount"]);
            use["useCount"] = (int)use["useCount"] + count;

            var monsters = (JArray)player["playerMonsterPacketList"];
            var owned = ServerState.Had(player).Select(id => (int)id).ToList();
            var ids = gacha["monsterIds"].Select(id => (int)id).ToArray();
            var added = new JArray();
            for (int i = 0; i < count; i++)
            {
                int monsterId = ids[random.Next(ids.Length)];
                var monster = new JObject
                {
                    ["slotId"] = monsters.Max(m => (int)m["slotId"]) + 1, ["monsterBoxLicenseCode"] = "NORMAL", ["monsterStatusCode"] = "SET",
                    ["muid"] = monsters.Max(m => (long)m["muid"]) + 1, ["monsterId"] = monsterId, ["exp"] = 0, ["level"] = 1,
                    ["actionSkillLevel"] = 1, ["dash"] = 1, ["dashLevel"] = 1,
                };
                monsters.Add(monster);
                var drawn = (JObject)monster.DeepClone();
                drawn["newBeastiary"] = !owned.Contains(monsterId);
                owned.Add(monsterId);
                added.Add(drawn);
            }

            var statusPacket = (JObject)status.DeepClone();
            statusPacket["totalMonsterCount"] = monsters.Count;
            var missionSchedules = ServerState.List(request.State.GameData, "missionSchedulePacketList");
            return new JObject
            {
                ["gachaCount"] = count,
                ["crystalEntity"] = crystals,
                ["playerStatusPacket"] = statusPacket,
                ["addMonsterPacketList"] = added,
                ["playerMonsterPacketList"] = monsters,
                ["allPlayerBeastiaryPacket"] = ServerState.Beastiary(player),
                ["playerMissionPacketList"] = new JArray(ServerState.List(player, "playerMissionPacketList").Select(m =>
                {
                    var mission = (JObject)m.DeepClone();
                    mission["missionScheduleData"] = missionSchedules.FirstOrDefault(s => (int)s["missionId"] == (int)m["missionId"]);
                    return mission;
                })),
                ["dailyPlayerTermMissionPacketList"] = new JArray(),
                ["weeklyPlayerTermMissionPacketList"] = new JArray(),
                ["seasonPlayerTermMissionPacketList"] = new JArray(),
                ["playerGachaPacketList"] = uses,
            };
        }
    }
}
