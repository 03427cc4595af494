// Stand-in for the Monster Dash game server: its HTTP API and asset downloads on 127.0.0.1, answered from ServerState.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public sealed class GameServer : IDisposable
    {
        /// <summary>
        /// "api/cmd" -> handler: each returns the packet that its client expects, or throws ApiError.
        /// </summary>
        private static readonly Dictionary<string, Func<ApiRequest, JObject>> Cmds = new Dictionary<string, Func<ApiRequest, JObject>>
        {
            { "echo-api/echo", SystemApi.Echo },
            { "system-api/date", SystemApi.Date },
            { "login-api/game-data", LoginApi.GameData },
            { "login-api/login", LoginApi.Login },
            { "master-data-api/master", LoginApi.Master },
            { "assetbundle/list", AssetBundleApi.List },
            { "regist-api/regist-data", RegistApi.RegistData },
            { "regist-api/regist", RegistApi.Regist },
            { "system-api/validate", SystemApi.Validate },
            { "system-api/data-migration", SystemApi.DataMigration },
            { "race-api/race-return", RaceApi.RaceReturn },
            { "race-api/race-start", RaceApi.RaceStart },
            { "race-api/race-end", RaceApi.RaceEnd },
            { "race-api/race-continue", RaceApi.RaceContinue },
            { "race-api/race-series-end", RaceApi.RaceSeriesEnd },
            { "race-api/race-retire", RaceApi.RaceRetire },
            { "tutorial-api/tutorial-status", TutorialApi.Status },
            { "monster-api/team-edit", MonsterApi.TeamEdit },
            { "monster-api/team-name-edit", MonsterApi.TeamNameEdit },
            { "monster-api/monster-fusion", MonsterApi.Fusion },
            { "monster-api/monster-evolution", MonsterApi.Evolution },
            { "monster-api/sell-monster", MonsterApi.Sell },
            { "race-api/last-entry-team-info", RaceMenuApi.LastEntryTeamInfo },
            { "race-api/race-series-start", RaceMenuApi.RaceSeriesStart },
            { "race-api/friend-match-enter", RaceMenuApi.FriendMatchEnter },
            { "race-api/party-match-enter", RaceMenuApi.PartyMatchEnter },
            { "player-api/name-change", OtherApi.NameChange },
            { "system-api/invite", OtherApi.Invite },
            { "serial-api/reward", OtherApi.SerialReward },
            { "system-api/data-save", OtherApi.DataSave },
            { "system-api/data-migration-info", OtherApi.DataMigrationInfo },
            { "friend-api/friend-search", FriendApi.Search },
            { "friend-api/friend-request", FriendApi.Request },
            { "friend-api/friend-approve", FriendApi.Approve },
            { "friend-api/friend-delete", FriendApi.Delete },
            { "system-api/invite-code-search", FriendApi.InviteCodeSearch },
            { "shop-api/shop-stamina-recover", ShopApi.StaminaRecover },
            { "shop-api/expand-slot", ShopApi.ExpandSlot },
            { "shop-api/exchange-gold", ShopApi.ExchangeGold },
            { "shop-api/medal-shop", ShopApi.MedalShop },
            { "shop-api/item-shop", ShopApi.ItemShop },
            { "player-api/info", ShopApi.PlayerInfo },
            { "player-api/extramember", ShopApi.ExtraMember },
            { "gacha-api/gacha", GachaApi.Gacha },
            { "mail-api/mail-open", MailApi.Open },
            { "mail-api/mail-delete", MailApi.Delete },
            { "mission-api/mission-reward", MissionApi.Reward },
            { "time-attack-api/info", TimeAttackApi.Info },
            { "time-attack-api/ranking", TimeAttackApi.Ranking },
            { "player-api/player-record", PlayerRecordApi.Record },
            { "race-api/race-matching", MultiApi.RaceMatching },
            { "race-api/friend-match-open", MultiApi.FriendMatchOpen },
            { "race-api/party-match-open", MultiApi.PartyMatchOpen },
        };

        private readonly TcpListener listener;

        private readonly RealtimeServer realtime;

        public ServerState State { get; private set; }

        public BillingService Billing { get; } = new BillingService();

        public int Port { get; private set; }

        /// <summary>
        /// http://127.0.0.1:port/ : the API answers under any path whose last segment is the api name.
        /// </summary>
        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        private GameServer(ServerState state, int port)
        {
            State = state;
            realtime = new RealtimeServer(state);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        /// <summary>
        /// Starts serving on 127.0.0.1:port (0: a free port), state seeded from dataFolder (default: the shipped data).
        /// </summary>
        public static GameServer Start(int port = 0, string dataFolder = null)
        {
            string folder = dataFolder ?? Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "GameServerData");
            return new GameServer(ServerState.Load(folder), port);
        }

        public void Dispose()
        {
            listener.Stop();
            realtime.Dispose();
        }

        public static void Main(string[] args)
        {
            int port = 8123;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--data") data = args[i + 1];
            }
            using (var server = Start(port, data))
            {
                Console.WriteLine("GameServer listening on " + server.BaseUrl + ", realtime race rooms on " + server.State.RealtimeAddress);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        /// <summary>
        /// One HTTP/1.1 request a connection; the reply closes it.
        /// </summary>
        private void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    client.ReceiveTimeout = 30000;
                    var request = HttpRequest.Read(stream);
                    if (request == null) return;
                    string status = "200 OK", type = "application/json";
                    byte[] body;
                    lock (State)
                    {
                        if (request.Path.StartsWith("/assets/"))
                        {
                            body = AssetBundleApi.Package(State, Uri.UnescapeDataString(request.Path.Substring(8)));
                            type = "application/octet-stream";
                            if (body == null) { status = "404 Not Found"; body = new byte[0]; }
                        }
                        else if (BillingService.Serves(request.Path))
                        {
                            body = Encoding.UTF8.GetBytes(Billing.Answer(request, out status));
                        }
                        else
                        {
                            body = Encoding.UTF8.GetBytes(Answer(request).ToString(Formatting.None));
                        }
                    }
                    var head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(body);
                }
                catch (Exception)
                {
                    // a broken connection or request: nothing to answer
                }
            }
        }

        /// <summary>
        /// The envelope {kind, body} that the client's RawPacket reads.
        /// </summary>
        private JObject Answer(HttpRequest http)
        {
            DateTime now = ServerState.Now;
            JObject packet;
            string kind = "PACKET";
            try
            {
                if (State.Maintenance != null) return Envelope("MAINTENANCE", State.Maintenance);
                var request = new ApiRequest(http, State, now);
                Func<ApiRequest, JObject> cmd;
                if (!Cmds.TryGetValue(request.Api + "/" + request.Cmd, out cmd))
                {
                    throw new ApiError(404, 1, "unknown api " + request.Api + "?cmd=" + request.Cmd);
                }
                packet = cmd(request);
            }
            catch (Exception e)
            {
                var error = e as ApiError ?? new ApiError(500, 1, e.GetType().Name + ": " + e.Message);
                if (!(e is ApiError)) Console.Error.WriteLine(e);
                kind = "ERROR";
                packet = new JObject { ["errorCode"] = error.Code, ["errorLevel"] = error.Level, ["message"] = error.Message };
            }
            packet["responseDate"] = now;
            return Envelope(kind, packet);
        }

        private static JObject Envelope(string kind, JObject packet)
        {
            return new JObject { ["kind"] = kind, ["body"] = packet.ToString(Formatting.None) };
        }
    }
}
