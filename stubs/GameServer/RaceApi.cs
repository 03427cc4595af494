// Stand-in for the game server: race-api.
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class RaceApi
    {
        /// <summary>
        /// race-api?cmd=race-return (RaceReturnPacket) -> RaceReturnResultPacket: ends the player's unfinished race
        /// (raceReturnStatusPacket); to return to it, the race's packets kept in suspendedRace come back.
        /// </summary>
        public static JObject RaceReturn(ApiRequest request)
        {
            var player = request.Player;
            var race = player["suspendedRace"] as JObject ?? new JObject();
            player.Remove("raceReturnStatusPacket");
            player.Remove("suspendedRace");
            return new JObject
            {
                ["raceReturnCode"] = request.Packet["raceReturnCode"],
                ["raceSeriesStartPacket"] = race["raceSeriesStartPacket"],
                ["racePacket"] = race["racePacket"],
                ["raceEndResultPacket"] = race["raceEndResultPacket"],
            };
        }
    }
}
