// Stand-in for the game server: one API call as MonsterDashApiClient sends it (cmd, form field "packet", headers).
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public sealed class ApiRequest
    {
        public ServerState State { get; private set; }

        public DateTime Now { get; private set; }

        /// <summary>
        /// The last path segment, e.g. "login-api".
        /// </summary>
        public string Api { get; private set; }

        public string Cmd { get; private set; }

        public NameValueCollection Query { get; private set; }

        /// <summary>
        /// The request packet (form field "packet"), null when absent.
        /// </summary>
        public JObject Packet { get; private set; }

        public NameValueCollection Headers { get; private set; }

        /// <summary>
        /// The form fields (the packet and any other).
        /// </summary>
        public NameValueCollection Form { get; private set; }

        /// <summary>
        /// Scheme and authority that the client called, e.g. "http://127.0.0.1:8123".
        /// </summary>
        public string Host { get; private set; }

        public ApiRequest(HttpRequest http, ServerState state, DateTime now)
        {
            State = state;
            Now = now;
            Api = http.Path.TrimEnd('/').Split('/').Last();
            Cmd = http.Query["cmd"];
            Query = http.Query;
            Headers = http.Headers;
            Host = "http://" + http.Headers["Host"];
            Form = HttpUtility.ParseQueryString(http.Body);
            string packet = Form["packet"];
            try
            {
                Packet = string.IsNullOrEmpty(packet) ? null : JObject.Parse(packet);
            }
            catch (JsonReaderException e)
            {
                throw new ApiError(400, 1, "bad packet: " + e.Message);
            }
        }

        /// <summary>
        /// The player that the player-id header names, or before registration (id 0 or less) the one of the uid header; null if none.
        /// </summary>
        public JObject FindPlayer()
        {
            int id;
            int.TryParse(Headers["player-id"], out id);
            return id > 0 ? State.Player(id) : State.Players.FirstOrDefault(p => (string)p["uid"] == Headers["uid"]);
        }

        /// <summary>
        /// The calling player; an unknown one answers an ErrorPacket.
        /// </summary>
        public JObject Player
        {
            get
            {
                var player = FindPlayer();
                if (player == null) throw new ApiError(300, 1, "unknown player " + Headers["player-id"]);
                return player;
            }
        }
    }
}
