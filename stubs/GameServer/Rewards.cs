// Stand-in for the game server: rewards (the RewardEntity kinds, {rewardTypeCode, param}) given to a player's state.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class Rewards
    {
        /// <summary>
        /// Adds each reward {rewardTypeCode, param} to the player: crystals (free), gold, gacha points, medals, exp, items,
        /// evolution goods, or numMonster new monsters in the box.
        /// </summary>
        public static void Grant(JObject player, JToken rewards)
        {
            var status = (JObject)player["playerStatusPacket"];
            foreach (var reward in rewards ?? new JArray())
            {
                var param = (JObject)reward["param"];
                switch ((string)reward["rewardTypeCode"])
                {
                    case "CRYSTAL": Add(player["crystalEntity"], "freeCrystal", (int)param["crystal"]); break;
                    case "GOLD": Add(status, "gold", (int)param["gold"]); break;
                    case "GACHA_POINT": Add(status, "gachaPoint", (int)param["gachaPoint"]); break;
                    case "MEDAL": Add(status, "medal", (int)param["medal"]); break;
                    case "EXP": Add(status, "totalExp", (int)param["exp"]); break;
                    case "ITEM": Add(Entry(player, "playerItemPacketList", "itemId", (int)param["itemId"]), "numItem", (int)param["numItem"]); break;
                    case "EVOLUTION_GOODS":
                        Add(Entry(player, "evolutionGoodsPacketList", "evolutionGoodsId", (int)param["evolutionGoodsId"]), "numEvolutionGoods", (int)param["numEvolutionGoods"]);
                        break;
                    case "MONSTER":
                        var monsters = Own(player, "playerMonsterPacketList");
                        for (int i = 0; i < ((int?)param["numMonster"] ?? 1); i++)
                        {
                            monsters.Add(new JObject
                            {
                                ["slotId"] = monsters.Select(m => (int)m["slotId"]).DefaultIfEmpty(0).Max() + 1,
                                ["monsterBoxLicenseCode"] = "NORMAL", ["monsterStatusCode"] = "SET",
                                ["muid"] = monsters.Select(m => (long)m["muid"]).DefaultIfEmpty(0).Max() + 1,
                                ["monsterId"] = param["monsterId"], ["exp"] = 0, ["level"] = param["level"] ?? 1,
                                ["speedPowerUp"] = param["speedPowerUp"] ?? 0, ["staminaPowerUp"] = param["staminaPowerUp"] ?? 0,
                                ["actionSkillLevel"] = param["actionSkillLevel"] ?? 1, ["dash"] = param["dash"] ?? 0,
                                ["dashLevel"] = param["dashLevel"] ?? 1,
                            });
                        }
                        break;
                    default: throw new ApiError(500, 1, "unknown reward " + reward["rewardTypeCode"]);
                }
            }
        }

        /// <summary>
        /// The TimeAttackRewardEntity form of a reward: its param as a JSON text.
        /// </summary>
        public static JObject Entity(JToken reward)
        {
            return new JObject { ["rewardTypeCode"] = reward["rewardTypeCode"], ["param"] = reward["param"].ToString(Newtonsoft.Json.Formatting.None) };
        }

        private static void Add(JToken owner, string name, int amount)
        {
            owner[name] = ((int?)owner[name] ?? 0) + amount;
        }

        /// <summary>
        /// The player's list, made in its state when the files leave it out.
        /// </summary>
        private static JArray Own(JObject player, string name)
        {
            if (!(player[name] is JArray)) player[name] = new JArray();
            return (JArray)player[name];
        }

        private static JObject Entry(JObject player, string list, string key, int id)
        {
            var entries = Own(player, list);
            var entry = entries.FirstOrDefault(e => (int)e[key] == id) as JObject;
            if (entry == null) entries.Add(entry = new JObject { [key] = id });
            return entry;
        }
    }
}
