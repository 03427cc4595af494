// Stand-in for the game server: player-api?cmd=player-record (a player's battle record).
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class PlayerRecordApi
    {
        /// <summary>
        /// player-api?cmd=player-record[&amp;player-id=N] -> PlayerRecordPacket of the caller or of player N: level, rank, exp
        /// and honor from the status, single-play entries and gold trophies from the stage records, the monster kinds in the
        /// box; the counters that the state does not keep (logins, multi play, evolutions, crowns, most used monsters, past
        /// seasons) from the player's "playerRecord". An unknown player answers an error.
        /// </summary>
        public static JObject Record(ApiRequest request)
        {
            int playerId;
            var player = int.TryParse(request.Query["player-id"], out playerId) ? request.State.Player(playerId) : request.Player;
            if (player == null) throw new ApiError(400, 1, "no player " + request.Query["player-id"]);
            var status = player["playerStatusPacket"];
            var series = ServerState.List(player, "playerStageRecordPacketList").SelectMany(s => ServerState.List((JObject)s, "playerRaceSeriesRecordPacketList")).ToList();
            var record = new JObject
            {
                ["playerId"] = player["playerProfilePacket"]["playerId"],
                ["level"] = status["level"],
                ["playerSubRankCode"] = status["PlayerSubRankCode"],
                ["maxPlayerSubRankCode"] = status["PlayerSubRankCode"],
                ["totalExp"] = (int?)status["totalExp"] ?? 0,
                ["honorPoint"] = (int?)status["honorPoint"] ?? 0,
                ["maxHonorPoint"] = (int?)status["honorPoint"] ?? 0,
                ["singlePlayEntryCount"] = series.Count(r => (bool?)r["entryFlag"] == true),
                ["singleGoldTrophyCount"] = series.Count(r => (string)r["raceSeriesTrophyCode"] == "GOLD"),
                ["beastiaryCount"] = ServerState.Beastiary(player)["beastiaryCount"],
                ["playerMonsterRecordPacketList"] = new JArray(),
                ["seasonResultPacketList"] = new JArray(),
            };
            record.Merge(player["playerRecord"] ?? new JObject());
            return record;
        }
    }
}
