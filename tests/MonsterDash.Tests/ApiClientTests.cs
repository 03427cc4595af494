/*
 * Runs the game's API clients against a local GameServer and checks what each request leaves
 * behind. The constructor points Engine.Hosts at the server's port, collects scene loads in a list
 * and resets the static ApiClientConfig fields, since these are shared and earlier tests change
 * them. Each test creates a client, calls Request, then waits with Complete, which polls the
 * client and steps one engine frame. Cases cover result packets, error levels, maintenance,
 * request headers and, through a TCP gateway, the dialogs for an unreadable reply and an
 * unreachable server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Codes;
using Gallerex.Sdk.NguiEx;
using StandIn;
using UnityEngine;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, which these static settings need.
    /// </summary>
    [Collection("Engine")]
    public class ApiClientTests : IDisposable
    {
        const string Host = "api.prod.game-server.example";
        readonly GameServer server = GameServer.Start();
        readonly List<string> loaded = new List<string>();

        public ApiClientTests()
        {
            Engine.Hosts[Host] = "127.0.0.1:" + server.Port;
            Engine.SceneBuilder = loaded.Add;
            ApiClientConfig.server = "https://" + Host + "/monster-dash/";
            ApiClientConfig.LanguageCode = LanguageCode.JA;
            ApiClientConfig.PlatformCode = PlatformCode.ANDROID;
            ApiClientConfig.Uid = "device-0001";
            ApiClientConfig.appVersion = "1.0.0";
            ApiClientConfig.playerId = 1;
        }

        public void Dispose() { server.Dispose(); }

        static void Complete<T>(BaseApiClient<T> client) where T : ApiPacket, new()
        {
            // Polls up to 2000 times at 5 ms, about 10 seconds, then steps one frame at 30 per
            // second so that frame-driven handling runs.
            for (int i = 0; i < 2000 && !client.CheckUpdateComplete(); i++) Thread.Sleep(5);
            Engine.Step(1f / 30f);
        }

        [Fact]
        public void LoginAndGameDataReturnTheirPackets()
        {
            LoginApiClient login = new LoginApiClient();
            login.Request();
            Complete(login);
            Assert.Equal(1, login.GetResult().playerProfilePacket.playerId);
            // The name is read from the server's state for player 1, so the packet must carry what
            // the server holds.
            Assert.Equal((string)server.State.Player(1)["playerProfilePacket"]["playerName"], login.GetResult().playerProfilePacket.playerName);
            GameDataApiClient gameData = new GameDataApiClient();
            gameData.Request();
            Complete(gameData);
            Assert.NotNull(gameData.GetResult().allStageSchedulePacket);
        }

        [Fact]
        public void ErrorAtLevelOneLoadsErrorSceneAndBelowIsLeftToCaller()
        {
            // Player 0 with a device id the server does not know makes login fail.
            ApiClientConfig.playerId = 0;
            ApiClientConfig.Uid = "unknown-device";
            LoginApiClient login = new LoginApiClient();
            login.Request();
            Complete(login);
            // A level 0 error stays on the client: nothing is stored globally and no scene loads.
            Assert.Equal(0, login.ErrorPacket.errorLevel);
            Assert.Null(Singleton<GlobalParameter>.Instance.ErrorPacket);
            Assert.Empty(loaded);
            // The same settings make this request fail at level 1, which stores the packet in
            // GlobalParameter and loads the Error scene.
            SystemDateApiClient date = new SystemDateApiClient();
            date.Request();
            Complete(date);
            Assert.True(date.CheckError());
            // The assertions below follow one more frame after CheckError.
            Engine.Step(1f / 30f);
            Assert.Equal(1, Singleton<GlobalParameter>.Instance.ErrorPacket.errorLevel);
            Assert.Equal(new[] { "Error" }, loaded);
        }

        [Fact]
        public void MaintenanceReplySetsMaintenancePacket()
        {
            server.State.Maintenance = new Newtonsoft.Json.Linq.JObject { ["title"] = "maintenance", ["message"] = "until noon" };
            LoginApiClient login = new LoginApiClient();
            login.Request();
            Complete(login);
            Assert.True(login.CheckMaintenance());
            Assert.Equal("until noon", Singleton<GlobalParameter>.Instance.MaintenancePacket.message);
        }

        [Fact]
        public void RequestCarriesTheConfiguredHeaders()
        {
            HttpListener listener = new HttpListener();
            // A plain listener replaces the server so the raw request headers can be read.
            int port = new System.Random().Next(20000, 60000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Engine.Hosts[Host] = "127.0.0.1:" + port;
            ApiClientConfig.Uid = "abcdefghij";
            LoginApiClient login = new LoginApiClient();
            login.Request();
            // Blocks until the request arrives; the response is closed without a body, as only the
            // headers are checked.
            HttpListenerContext context = listener.GetContext();
            context.Response.Close();
            listener.Stop();
            Assert.Equal("ja", context.Request.Headers["language-code"]);
            Assert.Equal("Android", context.Request.Headers["platform"]);
            Assert.Equal("abcdefghij", context.Request.Headers["uid"]);
            Assert.Equal("1.0.0", context.Request.Headers["app-version"]);
            Assert.Equal("1", context.Request.Headers["player-id"]);
            // Checked after Request, with Uid set just above.
            Assert.Equal("efghabcdghijbcde", ApiClientConfig.mob);
        }

        /// <summary>
        /// The program's way to the server: passes each request on, but answers the first name change with a page that is
        /// no packet and then stops listening, so that the server can no longer be reached.
        /// </summary>
        static string Gateway(int serverPort)
        {
            // Port 0 lets the system choose a free port, read back when the URL is returned.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        var request = new MemoryStream();
                        string head = null;
                        // Reads byte by byte until the blank line ends the headers, then until the
                        // body reaches the sum of Content-Length values; with 120 header bytes and
                        // Content-Length: 30, it stops at 150 bytes.
                        for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
                        {
                            request.WriteByte((byte)b);
                            if (head == null && request.Length > 4 && Encoding.ASCII.GetString(request.ToArray()).EndsWith("\r\n\r\n"))
                                head = Encoding.ASCII.GetString(request.ToArray());
                            if (head != null && request.Length == head.Length
                                + head.Split("\r\n").Where(l => l.StartsWith("Content-Length:")).Sum(l => int.Parse(l.Substring(15)))) break;
                        }
                        // The first name change gets a 13-byte page with no packet; stopping the
                        // listener then refuses every later connection.
                        if (head.Contains("cmd=name-change"))
                        {
                            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 13\r\nConnection: close\r\n\r\n<html></html>"));
                            listener.Stop();
                            return;
                        }
                        // Each other request gets its own connection; the raw bytes go through and
                        // the reply is copied back until the server closes.
                        using (TcpClient server = new TcpClient("127.0.0.1", serverPort))
                        {
                            server.GetStream().Write(request.ToArray());
                            server.GetStream().CopyTo(stream);
                        }
                    }
            });
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        }

        [Fact]
        public void AnUnreadableReplyAndAnUnreachableServerShowTheServerAndNetworkErrorDialogs()
        {
            using (var host = new ExampleHost())
            {
                // Routes all of the host's requests through the gateway.
                host.ServerUrl = Gateway(host.Server.Port);
                // The first OK sends the name change and meets the page; after the error dialog is
                // closed, the second OK finds the gateway closed.
                string output = host.PlayRegistered(1, ExampleHost.ToHome.Concat(new[] { "click Footer/Other", "wait 2", "click OtherUserInfo",
                    "wait 1", "click OtherChangeUserName", "wait 1", "type Input/Text ダッシュ三郎", "click Input/OKBtn", "wait 3", "screen",
                    "click errDialog/OKBtn", "wait 2", "click Input/OKBtn", "wait 3", "screen" }).ToArray());
                // Error code 3 comes from the unreadable reply and code 4 from the refused
                // connection.
                Assert.Contains("{\"errorCode\":3,", output);
                Assert.Contains("titleLabel \"Common_Error_Title\"\n    detailLabel \"" + ExLocalization.Get("Common_Server_Error_DialogDetail") + "\"", output);
                Assert.Contains("{\"errorCode\":4,", output);
                Assert.Contains("titleLabel \"Common_Network_Error_DialogTitle\"\n    detailLabel \"" + ExLocalization.Get("Common_Network_Error_DialogDetail") + "\"", output);
                // Neither attempt reached the server, so the name it holds is unchanged.
                Assert.Equal("ダッシュ太郎", (string)host.Server.State.Player(1)["playerProfilePacket"]["playerName"]);
                Assert.Single(output.Split('\n'), l => l.Contains("Exception")); // the unreadable reply's, which the API core logs
                Assert.Contains("Exception: Newtonsoft.Json.JsonReaderException", output);
            }
        }
    }
}
