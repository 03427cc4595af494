// Stand-in for the game server: echo-api and system-api.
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
    }
}
