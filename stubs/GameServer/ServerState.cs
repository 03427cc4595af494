// Stand-in for the game server: its state in memory, seeded from the JSON files of a data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    /// <summary>
    /// Objects in the shape of the client's packets (C# property names). A date in the files may be
    /// written relative to the start, "now", "now+7d", "now-2h", "now+30m".
    /// </summary>
    public sealed class ServerState
    {
        /// <summary>
        /// A MaintenancePacket {startDate, endDate, isEndDateFixed, title, message}: while set, every cmd answers MAINTENANCE.
        /// </summary>
        public JObject Maintenance { get; set; }

        /// <summary>
        /// Packages {assetName, version, files[]} served blank at /assets/assetName.
        /// </summary>
        public JArray Assets { get; set; }

        /// <summary>
        /// GameDataPacket's lists, with flat stageSchedulePacketList and gachaSchedulePacketList.
        /// </summary>
        public JObject GameData { get; set; }

        /// <summary>
        /// The MasterDataPacket as sent (its short JSON names m0.., p0..).
        /// </summary>
        public JObject Master { get; set; }

        /// <summary>
        /// Each: uid, lastAccessDate, parentPlayerId, friendIds, friendRequestIds (players who asked), and the login packet's parts.
        /// </summary>
        public List<JObject> Players { get; set; }

        /// <summary>
        /// The monsters a new player chooses from (server.json).
        /// </summary>
        public int[] StarterMonsterIds { get; set; }

        /// <summary>
        /// The PlayerLoginBonusDetailPacket of a first login of the day (server.json).
        /// </summary>
        public JObject LoginBonus { get; set; }

        /// <summary>
        /// What the race cmds need beyond the master (race.json): courses by race series (layout, music, rewards),
        /// landforms, check point items, NPC teams, the continue's crystals, the level table and the gold of a reward box.
        /// </summary>
        public JObject Race { get; set; }

        /// <summary>
        /// The CoursePacket of every race (server.json "course").
        /// </summary>
        public JObject Course { get; set; }

        /// <summary>
        /// The mail {mailTitle, mailtext, present} that an invite code gives to both players (server.json).
        /// </summary>
        public JObject InviteRewardMail { get; set; }

        /// <summary>
        /// The serial codes {serialCodeId, mails: [{mailTitle, mailtext, present}]}, each redeemed once a player (server.json).
        /// </summary>
        public JArray SerialCodes { get; set; }

        /// <summary>
        /// The time attacks' server side (time-attack.json): each {timeAttackId, updateDate of its ranking, rewards
        /// [{minRank, maxRank, rewards}], records of other runners [{playerId, playerName, raceSeriesRecord, oldRank, team}]}.
        /// </summary>
        public JArray TimeAttacks { get; set; }

        /// <summary>
        /// The data folder: a package's file that stands in its assets/ folder is served with that content, others blank.
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// The realtime race stand-in's rooms by key code (a friend or party code, a global matching id).
        /// </summary>
        public Dictionary<int, Room> Rooms { get; } = new Dictionary<int, Room>();

        /// <summary>
        /// The realtime race stand-in's address, "127.0.0.1:port", that the matching cmds answer as hostname.
        /// </summary>
        public string RealtimeAddress { get; set; }

        /// <summary>
        /// The key code of the next room that a matching cmd opens (server.json's firstMatchCode, then counting up).
        /// </summary>
        public int NextMatchCode { get; set; }

        /// <summary>
        /// Server time, to the second (no time zone, as the client reads it).
        /// </summary>
        public static DateTime Now
        {
            get
            {
                DateTime n = DateTime.Now;
                return new DateTime(n.Year, n.Month, n.Day, n.Hour, n.Minute, n.Second);
            }
        }

        public static ServerState Load(string folder)
        {
            DateTime now = Now;
            Func<string, JToken> read = name => Dated(JToken.Parse(File.ReadAllText(Path.Combine(folder, name))), now);
            var server = read("server.json");
            return new ServerState
            {
                Maintenance = server["maintenance"] as JObject,
                Assets = (JArray)server["assets"],
                GameData = (JObject)read("game-data.json"),
                Master = (JObject)read("master.json"),
                Players = read("players.json").Cast<JObject>().ToList(),
                StarterMonsterIds = server["starterMonsterIds"].ToObject<int[]>(),
                LoginBonus = (JObject)server["loginBonus"],
                Race = (JObject)read("race.json"),
                NextMatchCode = (int)server["firstMatchCode"],
                Course = (JObject)server["course"],
                InviteRewardMail = (JObject)server["inviteRewardMail"],
                SerialCodes = (JArray)server["serialCodes"] ?? new JArray(),
                TimeAttacks = (JArray)read("time-attack.json"),
                Folder = folder,
            };
        }

        private static JToken Dated(JToken json, DateTime now)
        {
            foreach (var value in ((JContainer)json).Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.String).ToList())
            {
                var m = Regex.Match((string)value, @"^now(?:([+-]\d+)([dhm]))?$");
                if (!m.Success) continue;
                int n = m.Groups[1].Success ? int.Parse(m.Groups[1].Value) : 0;
                value.Value = now + (m.Groups[2].Value == "d" ? TimeSpan.FromDays(n) : m.Groups[2].Value == "h" ? TimeSpan.FromHours(n) : TimeSpan.FromMinutes(n));
            }
            return json;
        }

        public JObject Player(int playerId)
        {
            return Players.FirstOrDefault(p => (int)p["playerProfilePacket"]["playerId"] == playerId);
        }

        /// <summary>
        /// A list of the player's state, empty when the files leave it out.
        /// </summary>
        public static JArray List(JObject player, string name)
        {
            return player[name] as JArray ?? new JArray();
        }

        /// <summary>
        /// AllPlayerBeastiaryPacket: each monster id that the player has had, with the count that it owns now.
        /// </summary>
        public static JObject Beastiary(JObject player)
        {
            var owned = List(player, "playerMonsterPacketList").Select(m => (int)m["monsterId"]).ToList();
            var beastiary = new JArray(Had(player).Select(id => (int)id).OrderBy(id => id)
                .Select(id => new JObject { ["monsterId"] = id, ["totalCount"] = owned.Count(o => o == id), ["monsterBeastiaryStatusCode"] = "APPEAR" }));
            return new JObject { ["beastiaryCount"] = beastiary.Count, ["playerBeastiaryPacketList"] = beastiary };
        }

        /// <summary>
        /// The monster ids that the player has had (its state's "beastiaryMonsterIds"), which first take in those it owns now.
        /// </summary>
        public static JArray Had(JObject player)
        {
            if (!(player["beastiaryMonsterIds"] is JArray)) player["beastiaryMonsterIds"] = new JArray();
            var had = (JArray)player["beastiaryMonsterIds"];
            foreach (int id in List(player, "playerMonsterPacketList").Select(m => (int)m["monsterId"]).Distinct().ToList())
            {
                if (!had.Any(h => (int)h == id)) had.Add(id);
            }
            return had;
        }

        /// <summary>
        /// PlayerSnapshotPacket: how other players see this one (its current team's leader monster).
        /// </summary>
        public JObject Snapshot(JObject player)
        {
            var status = player["playerStatusPacket"];
            var profile = player["playerProfilePacket"];
            var team = List(player, "teamPacketList").FirstOrDefault(t => (int)t["monsterTeamId"] == (int)status["monsterTeamId"]);
            long leader = team == null ? -1 : (long)team["playerMonsterMuidList"][0];
            var monster = List(player, "playerMonsterPacketList").FirstOrDefault(m => (long)m["muid"] == leader) as JObject;
            string[] snapshot = { "muid", "monsterId", "level", "speedPowerUp", "staminaPowerUp", "actionSkillLevel", "dash", "dashLevel" };
            return new JObject
            {
                ["extraMemberId"] = profile["playerId"],
                ["playerId"] = profile["playerId"],
                ["playerName"] = profile["playerName"],
                ["level"] = status["level"],
                ["playerSubRankCode"] = status["PlayerSubRankCode"],
                ["playerMonsterSnapshot"] = monster == null ? null : new JObject(monster.Properties().Where(p => snapshot.Contains(p.Name))),
                ["lastAccessDate"] = player["lastAccessDate"],
                ["playerRankRecordList"] = List(player, "playerRankRecordList"),
            };
        }

        /// <summary>
        /// PlayerFriendPacket: the player's friends and the players who asked to be.
        /// </summary>
        public JObject FriendPacket(JObject player)
        {
            Func<string, JArray> snapshots = name => new JArray(List(player, name).Select(id => Player((int)id)).Where(p => p != null).Select(Snapshot));
            return new JObject { ["friendList"] = snapshots("friendIds"), ["friendRequestList"] = snapshots("friendRequestIds") };
        }
    }
}
