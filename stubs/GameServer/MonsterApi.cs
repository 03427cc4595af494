// Stand-in for the game server: monster-api (teams, team names, fusion, evolution, sale).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class MonsterApi
    {
        /// <summary>
        /// The longest team name, as the client's input dialog allows.
        /// </summary>
        public const int MaxTeamNameLength = 12;

        /// <summary>
        /// monster-api?cmd=team-edit (AllTeamEditPacket) -> AllTeamPacket: the teams take the sent members (-1: an empty slot) and
        /// the main team becomes the player's; a monster that the player does not own or twice in a team answers an error.
        /// </summary>
        public static JObject TeamEdit(ApiRequest request)
        {
            var player = request.Player;
            var teams = ServerState.List(player, "teamPacketList");
            foreach (var edit in (JArray)request.Packet["teamEditPacketList"])
            {
                var team = Team(player, (int)edit["monsterTeamId"]);
                var muids = edit["playerMonsterMuidList"].Select(m => (long)m).ToList();
                if (muids.Count != team["playerMonsterMuidList"].Count()) throw new ApiError(400, 1, "team size");
                foreach (long muid in muids.Where(m => m != -1)) Monster(player, muid);
                if (muids.Where(m => m != -1).Distinct().Count() != muids.Count(m => m != -1)) throw new ApiError(400, 1, "a monster twice in a team");
                team["playerMonsterMuidList"] = new JArray(muids);
            }
            int mainTeamId = (int)request.Packet["mainMonsterTeamId"];
            Team(player, mainTeamId);
            player["playerStatusPacket"]["monsterTeamId"] = mainTeamId;
            var playerPacket = LoginApi.PlayerPacket(request.State, player);
            return new JObject
            {
                ["playerStatusPacket"] = playerPacket["playerStatusPacket"],
                ["teamPacketList"] = teams,
                ["playerMonsterPacketList"] = playerPacket["playerMonsterPacketList"],
            };
        }

        /// <summary>
        /// monster-api?cmd=team-name-edit (TeamNameEditPacket, the team in "monterTeamId") -> TeamPacket: the team's new name. An
        /// empty name or one longer than the input dialog's limit answers an error that the screen shows.
        /// </summary>
        public static JObject TeamNameEdit(ApiRequest request)
        {
            var team = Team(request.Player, (int)request.Packet["monterTeamId"]);
            string name = (string)request.Packet["monsterTeamName"] ?? "";
            if (name.Trim().Length == 0 || name.Length > MaxTeamNameLength)
            {
                throw new ApiError(410, 0, "チーム名は1～" + MaxTeamNameLength + "文字で入力してください");
            }
            team["monsterTeamName"] = name;
            return team;
        }

        /// <summary>
        /// monster-api?cmd=monster-fusion (MonsterFusionPacket) -> MonsterFusionResultPacket: the base gains the materials'
        /// experience (x1.5 rounded up for a material of its attribute), levels up on its exp table up to its last level and
        /// takes the power-ups and dash that the fusion screen shows; the materials leave the box and their cost is paid.
        /// </summary>
        public static JObject Fusion(ApiRequest request)
        {
            var player = request.Player;
            var main = Monster(player, (long)request.Packet["mainMonsterMuid"]);
            var materials = Materials(player, main, request.Packet["materialMonsterMuidList"]);
            if (materials.Count == 0 || materials.Count > 10) throw new ApiError(400, 1, "1 to 10 materials");
            var master = Master(request.State, (int)main["monsterId"]);
            int exp = 0, gold = 0, dash = (int)main["dash"];
            float speedPowerUp = 0f, staminaPowerUp = 0f;
            foreach (var material in materials)
            {
                var materialMaster = Master(request.State, (int)material["monsterId"]);
                int baseExp = (int)materialMaster["p18"];
                exp += (string)materialMaster["p6"] == (string)master["p6"] ? (int)Math.Ceiling(baseExp * 1.5) : baseExp;
                gold += (int)materialMaster["p16"];
                bool sameLine = (int)material["monsterId"] == (int)main["monsterId"]
                    || (int)master["p19"] != -1 && (int)master["p19"] == (int)materialMaster["p19"];
                if (sameLine || (string)materialMaster["p3"] == "PARAM_POWER_UP")
                {
                    speedPowerUp += (float?)material["speedPowerUp"] ?? 0f;
                    staminaPowerUp += (float?)material["staminaPowerUp"] ?? 0f;
                }
                if (sameLine) dash = Math.Min(dash + (int)material["dash"], 50);
            }
            Pay(player, gold);
            var expList = ((JArray)request.State.Master["m4"]).First(t => (int)t["p0"] == (int)master["p13"])["l0"].Select(e => (int)e).ToList();
            int maxLevel = Math.Min(master["l0"].Count(), expList.Count);
            main["exp"] = Math.Min((int)main["exp"] + exp, expList[maxLevel - 1]);
            main["level"] = Enumerable.Range(1, maxLevel).Last(level => expList[level - 1] <= (int)main["exp"]);
            main["speedPowerUp"] = Math.Min(((float?)main["speedPowerUp"] ?? 0f) + speedPowerUp, (float)master["p20"]);
            main["staminaPowerUp"] = Math.Min(((float?)main["staminaPowerUp"] ?? 0f) + staminaPowerUp, (float)master["p21"]);
            main["dash"] = dash;
            Remove(materials);
            return new JObject
            {
                ["isSpecialFusion"] = false,
                ["playerPacket"] = LoginApi.PlayerPacket(request.State, player),
                ["mainMonsterPacket"] = main,
            };
        }

        /// <summary>
        /// monster-api?cmd=monster-evolution (MonsterEvolutionPacket) -> MonsterEvolutionResultPacket: the base (at its last
        /// level) becomes the monster of its master's evolution branch at level 1 and 0 exp, with its power-ups and dash, and its
        /// action skill level when the skill stays; the branch's material monsters leave the box and its goods and gold are
        /// used. Missing materials, goods or gold answer an error.
        /// </summary>
        public static JObject Evolution(ApiRequest request)
        {
            var player = request.Player;
            var main = Monster(player, (long)request.Packet["mainMonsterMuid"]);
            var master = Master(request.State, (int)main["monsterId"]);
            var branch = ServerState.List(master, "l4").FirstOrDefault(b => (int)b["p0"] == (int)request.Packet["branchId"]);
            if (branch == null) throw new ApiError(400, 1, "no evolution branch " + request.Packet["branchId"]);
            if ((int)main["level"] < master["l0"].Count()) throw new ApiError(400, 1, "the base is not at its last level");
            var materials = Materials(player, main, request.Packet["materialMonsterMuidList"]);
            var goods = ServerState.List(player, "evolutionGoodsPacketList");
            foreach (var need in branch["l0"])
            {
                int id = (int)need["p1"], count = (int)need["p2"];
                if ((string)need["p0"] == "MONSTER")
                {
                    if (materials.Count(m => (int)m["monsterId"] == id) != count) throw new ApiError(400, 1, "material monsters " + id);
                    continue;
                }
                var owned = goods.FirstOrDefault(g => (int)g["evolutionGoodsId"] == id);
                if (owned == null || (int)owned["numEvolutionGoods"] < count) throw new ApiError(400, 1, "evolution goods " + id);
            }
            if (materials.Count != branch["l0"].Where(n => (string)n["p0"] == "MONSTER").Sum(n => (int)n["p2"]))
            {
                throw new ApiError(400, 1, "materials beyond the branch");
            }
            Pay(player, (int)branch["p2"]);
            foreach (var need in branch["l0"].Where(n => (string)n["p0"] != "MONSTER"))
            {
                var owned = goods.First(g => (int)g["evolutionGoodsId"] == (int)need["p1"]);
                owned["numEvolutionGoods"] = (int)owned["numEvolutionGoods"] - (int)need["p2"];
                if ((int)owned["numEvolutionGoods"] == 0) owned.Remove();
            }
            if ((int)Master(request.State, (int)branch["p1"])["p15"] != (int)master["p15"]) main["actionSkillLevel"] = 1;
            main["monsterId"] = branch["p1"];
            main["level"] = 1;
            main["exp"] = 0;
            main["newBeastiary"] = true;
            Remove(materials);
            return new JObject
            {
                ["playerPacket"] = LoginApi.PlayerPacket(request.State, player),
                ["mainMonsterPacket"] = main,
                ["allPlayerBeastiaryPacket"] = ServerState.Beastiary(player),
            };
        }

        /// <summary>
        /// monster-api?cmd=sell-monster (SellMonsterPacket) -> SellMonsterResultPacket: the monsters (1 to 10, none in a team)
        /// leave the box and their prices go to the player's gold (totalGold: the sum).
        /// </summary>
        public static JObject Sell(ApiRequest request)
        {
            var player = request.Player;
            var monsters = Materials(player, null, request.Packet["sellMonsterMuidList"]);
            if (monsters.Count == 0 || monsters.Count > 10) throw new ApiError(400, 1, "1 to 10 monsters");
            int total = monsters.Sum(m => (int)Master(request.State, (int)m["monsterId"])["p17"]);
            var status = player["playerStatusPacket"];
            status["gold"] = (int)status["gold"] + total;
            Remove(monsters);
            var playerPacket = LoginApi.PlayerPacket(request.State, player);
            return new JObject
            {
                ["totalGold"] = total,
                ["playerStatusPacket"] = playerPacket["playerStatusPacket"],
                ["playerMonsterPacketList"] = playerPacket["playerMonsterPacketList"],
            };
        }

        private static JObject Team(JObject player, int teamId)
        {
            var team = ServerState.List(player, "teamPacketList").FirstOrDefault(t => (int)t["monsterTeamId"] == teamId) as JObject;
            if (team == null) throw new ApiError(400, 1, "no team " + teamId);
            return team;
        }

        private static JObject Monster(JObject player, long muid)
        {
            var monster = ServerState.List(player, "playerMonsterPacketList").FirstOrDefault(m => (long)m["muid"] == muid) as JObject;
            if (monster == null) throw new ApiError(400, 1, "no monster " + muid);
            return monster;
        }

        private static JObject Master(ServerState state, int monsterId)
        {
            return (JObject)((JArray)state.Master["m0"]).First(m => (int)m["p0"] == monsterId);
        }

        /// <summary>
        /// The player's monsters of the list (the -1 of empty slots left out): each once, not the base and in no team. The
        /// beastiary keeps the monsters owned before they leave the box or evolve.
        /// </summary>
        private static List<JObject> Materials(JObject player, JObject main, JToken muids)
        {
            ServerState.Had(player);
            var list = (muids ?? new JArray()).Select(m => (long)m).Where(m => m != -1).ToList();
            var inTeams = ServerState.List(player, "teamPacketList").SelectMany(t => t["playerMonsterMuidList"]).Select(m => (long)m);
            if (list.Distinct().Count() != list.Count) throw new ApiError(400, 1, "a monster twice");
            if (main != null && list.Contains((long)main["muid"])) throw new ApiError(400, 1, "the base as a material");
            if (list.Any(inTeams.Contains)) throw new ApiError(400, 1, "a monster of a team");
            return list.Select(m => Monster(player, m)).ToList();
        }

        private static void Pay(JObject player, int gold)
        {
            var status = player["playerStatusPacket"];
            if ((int)status["gold"] < gold) throw new ApiError(420, 1, "not enough gold");
            status["gold"] = (int)status["gold"] - gold;
        }

        private static void Remove(IEnumerable<JObject> monsters)
        {
            foreach (var monster in monsters.ToList()) monster.Remove();
        }
    }
}
