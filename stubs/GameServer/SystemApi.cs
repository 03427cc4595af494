// Stand-in for the game server: echo-api and system-api.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class SystemApi
    {
        /// <summary>
        /// echo-api?cmd=echo[&amp;message=..] -> EchoPacket: the request packet back, with the message parameter.
        /// </summary>
        public static JObject Echo(ApiRequest request)
        {
            var echo = request.Packet ?? new JObject();
            if (request.Query["message"] != null) echo["message"] = request.Query["message"];
            return echo;
        }

        /// <summary>
        /// system-api?cmd=date -> SystemDatePacket: the server's time, for a known player.
        /// </summary>
        public static JObject Date(ApiRequest request)
        {
            JObject player = request.Player; // an unknown player answers an ErrorPacket
            return new JObject { ["date"] = request.Now };
        }
    

        /// <summary>
        /// system-api?cmd=validate (ValidatePacket) -> ValidateResultPacket: a player name of 1 to 12 characters passes.
        /// </summary>
        public static JObject Validate(ApiRequest request)
        {
            CheckWord((string)request.Packet["word"]);
            return new JObject();
        }

        public static void CheckWord(string word)
        {
            if (string.IsNullOrWhiteSpace(word) || word.Length > 12) throw new ApiError(302, 0, "name of 1 to 12 characters");
        }

        /// <summary>
        /// system-api?cmd=data-migration (DataMigrationPacket) -> DataMigrationResultPacket: the player whose saved data
        /// (dataSave {serialCodeId, limitDate, saveData}, made by data-save) has this code moves to the calling device (modelData),
        /// once. A wrong or expired code answers an error.
        /// </summary>
        public static JObject DataMigration(ApiRequest request)
        {
            var packet = request.Packet;
            var player = request.State.Player((int)packet["playerId"]);
            var save = player == null ? null : player["dataSave"];
            if (save == null || (string)save["serialCodeId"] != (string)packet["serialCodeId"] || (DateTime)save["limitDate"] < request.Now)
                throw new ApiError(303, 0, "no data to take over for this id and code");
            player.Remove("dataSave");
            player["uid"] = packet["modelData"];
            return new JObject { ["playerId"] = packet["playerId"], ["saveData"] = save["saveData"] };
        }
    }
}
