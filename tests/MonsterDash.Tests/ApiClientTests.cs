using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Assets.Script.ApiClient;
using Gallerex.MonsterDash.Common;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Codes;
using StandIn;
using UnityEngine;
using Xunit;

namespace MonsterDash.Tests
{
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
            Assert.Equal((string)server.State.Player(1)["playerProfilePacket"]["playerName"], login.GetResult().playerProfilePacket.playerName);
            GameDataApiClient gameData = new GameDataApiClient();
            gameData.Request();
            Complete(gameData);
            Assert.NotNull(gameData.GetResult().allStageSchedulePacket);
        }

        [Fact]
        public void ErrorAtLevelOneLoadsErrorSceneAndBelowIsLeftToCaller()
        {
            ApiClientConfig.playerId = 0;
            ApiClientConfig.Uid = "unknown-device";
            LoginApiClient login = new LoginApiClient();
            login.Request();
            Complete(login);
            Assert.Equal(0, login.ErrorPacket.errorLevel);
            Assert.Null(Singleton<GlobalParameter>.Instance.ErrorPacket);
            Assert.Empty(loaded);
            SystemDateApiClient date = new SystemDateApiClient();
            date.Request();
            Complete(date);
            Assert.True(date.CheckError());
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
            int port = new System.Random().Next(20000, 60000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Engine.Hosts[Host] = "127.0.0.1:" + port;
            ApiClientConfig.Uid = "abcdefghij";
            LoginApiClient login = new LoginApiClient();
            login.Request();
            HttpListenerContext context = listener.GetContext();
            context.Response.Close();
            listener.Stop();
            Assert.Equal("ja", context.Request.Headers["language-code"]);
            Assert.Equal("Android", context.Request.Headers["platform"]);
            Assert.Equal("abcdefghij", context.Request.Headers["uid"]);
            Assert.Equal("1.0.0", context.Request.Headers["app-version"]);
            Assert.Equal("1", context.Request.Headers["player-id"]);
            Assert.Equal("efghabcdghijbcde", ApiClientConfig.mob);
        }
    }
}
