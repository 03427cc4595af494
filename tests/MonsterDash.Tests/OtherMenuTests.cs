using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Script.ApiClient;
using Newtonsoft.Json.Linq;
using StandIn;
using UnityEngine;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The other (settings) menu, reached by the footer's Other button.</summary>
    public class OtherMenuTests
    {
        static string[] ToOther(params string[] commands)
        {
            return ExampleHost.ToHome.Concat(new[] { "click Footer/Other", "wait 2" }).Concat(commands).ToArray();
        }

        /// <summary>Opens the input dialog of a menu item and sends the text.</summary>
        static string[] Send(string item, string text)
        {
            // Typing goes into Input/Text and OK closes the dialog; the trailing wait lets the
            // request finish before the next command.
            return new[] { "click " + item, "wait 1", "type Input/Text " + text, "click Input/OKBtn", "wait 2" };
        }

        /// <summary>
        /// Title and status are joined so a test can look for one pair with Contains.
        /// </summary>
        static string Mail(JToken mail) { return (string)mail["mailTitle"] + "/" + (string)mail["mailStatusCode"]; }

        /// <summary>Home's unread mail count: the player's unread mails at the server.</summary>
        static string Unread(ExampleHost host)
        {
            // The count is taken from the server at call time and shaped like the badge's dump
            // line, so finding it in the output shows Home agreed with the server.
            return "mailBoxUnreadObj \"" + host.Server.State.Player(1)["mailPacketList"].Count(m => (string)m["mailStatusCode"] == "UNREAD") + "\"";
        }

        [Fact]
        public void TheNameChangesAndAnEmptyNameIsNotSent()
        {
            using (var host = new ExampleHost())
            {
                // The first OK is pressed with no text; only the second, with a name, should reach
                // the server.
                string output = host.PlayRegistered(1, ToOther("click OtherUserInfo", "wait 1", "click OtherChangeUserName", "wait 1",
                    "type Input/Text", "click Input/OKBtn", "wait 1", "type Input/Text ダッシュ次郎", "click Input/OKBtn", "wait 2", "screen"));
                Assert.Equal("ダッシュ次郎", (string)host.Server.State.Player(1)["playerProfilePacket"]["playerName"]);
                Assert.Contains("playerNameLabel \"ダッシュ次郎\"", output);
                Assert.Single(output.Split('\n'), l => l.StartsWith("playerName [")); // the empty name was not sent
            }
        }

        [Fact]
        public void AnotherPlayersInviteCodeGivesBothAMailAndOnesOwnIsRefused()
        {
            using (var host = new ExampleHost())
            {
                // the code that the invite screen shares: the player id
                string output = host.PlayRegistered(1, ToOther(Send("OtherInviteCode", "000000002").Concat(new[] { "click infoDialog/OKBtn", "wait 1" })
                    .Concat(Send("OtherInviteCode", "000000001")).Concat(new[] { "screen", "click Footer/Home", "wait 2", "screen" }).ToArray()));
                // The second code sent is the player's own id, and this refusal text is shown for
                // it.
                Assert.Contains("detailLabel \"not another player's invite code\"", output);
                // The accepted code records player 2 as the inviter.
                Assert.Equal(2, (int)host.Server.State.Player(1)["parentPlayerId"]);
                Assert.Contains(Unread(host), output);
                // Inviter and invitee each get the invite mail, still unread.
                foreach (int id in new[] { 1, 2 })
                    Assert.Contains("友達招待のプレゼント/UNREAD", host.Server.State.Player(id)["mailPacketList"].Select(Mail));
            }
        }

        [Fact]
        public void ASerialCodeGivesItsMailsOnce()
        {
            using (var host = new ExampleHost())
            {
                // The same serial code is typed a second time after the first result dialog
                // closes.
                string output = host.PlayRegistered(1, ToOther(Send("OtherSerialCode", "DASH2024").Concat(new[] { "click infoDialog/OKBtn", "wait 1",
                    "type Input/Text DASH2024", "click Input/OKBtn", "wait 2", "screen", "click Footer/Home", "wait 2", "screen" }).ToArray()));
                Assert.Contains("detailLabel \"serial code used already\"", output);
                Assert.Contains(Unread(host), output);
                // One use delivers two mails, and the refused second use adds none.
                Assert.Equal(2, host.Server.State.Player(1)["mailPacketList"].Count(m => Mail(m) == "シリアルコードのプレゼント/UNREAD"));
            }
        }

        [Fact]
        public void ADataMigrationCodeIsShownAndRestoresTheAccountOnASecondDevice()
        {
            using (var host = new ExampleHost())
            {
                string output = host.PlayRegistered(1, ToOther("click OtherDataMigration", "wait 1", "click DataMigrationConfirm/OKBtn", "wait 2", "screen"));
                JToken save = host.Server.State.Player(1)["dataSave"];
                // The player id is shown padded to nine digits.
                Assert.Contains("detail \"000000001\"", output);
                Assert.Contains("detail \"" + save["serialCodeId"] + "\"", output);
                // The shown expiry is the server's limitDate in the screen's own date pattern.
                Assert.Contains("有効期限：" + ((DateTime)save["limitDate"]).ToString("yyyy年MM月dd日 HH:mm"), output);
                // Deleting the prefs file makes the next play start as an unregistered device.
                File.Delete(Path.Combine(host.Data, "PlayerPrefs.json"));
                // Play runs under the uid second-device and restores with player id and migration
                // code.
                host.Play("second-device", ExampleHost.ToHome.Concat(new[] { "click AgreeBtn", "wait 2", "click InputPlayerNameArea/TakeOverBtn",
                    "wait 2", "type InputDataTakeoverArea/PlayerId 000000001", "type InputDataTakeoverArea/Code " + save["serialCodeId"],
                    "click InputDataTakeoverArea/TakeOverBtn", "wait 5" }).ToArray());
                // The account at the server now belongs to the new uid.
                Assert.Equal("second-device", (string)host.Server.State.Player(1)["uid"]);
            }
        }

        [Fact]
        public void SoundEffectSkipAndAutoLockAreKeptAndTheSoundManagerTakesTheVolumes()
        {
            using (var host = new ExampleHost())
            {
                string output = host.PlayRegistered(1, ToOther("click OtherOption", "wait 1", "click OtherSound", "wait 1", "type Sound/Bgm/Bar 0.3",
                    "type Sound/Se/Bar 0.6", "click Sound/OKBtn", "wait 1", "click OtherEffectSkip", "wait 1", "click EffectSkip/Check/Box",
                    "click EffectSkip/OKBtn", "wait 1", "click OtherAutoLock", "wait 1", "click AutoLock/Rare5/Box", "click AutoLock/OKBtn", "wait 1"));
                string prefs = File.ReadAllText(Path.Combine(host.Data, "PlayerPrefs.json"));
                // Both volumes are stored as floats and the flags as ints; only the Rare5 auto
                // lock was ticked, so Rare4 stays 0.
                foreach (string kept in new[] { "BgmVolume\tf\t0.3", "SeVolume\tf\t0.6", "IsEffectSkip\ti\t1", "IsAutoLockRare4\ti\t0", "IsAutoLockRare5\ti\t1" })
                    Assert.Contains(kept, prefs);
                // This log line shows the sound manager received both volumes.
                Assert.Contains("save setting @ sound : 0.3, 0.6", output);
            }
        }

        [Fact]
        public void AnInformationPageOpensInTheWebViewALinkInTheBrowserAndTitleComesBack()
        {
            using (var host = new ExampleHost())
            {
                // Opens the privacy page and closes it, goes back, opens the external link, then
                // returns to the title.
                string output = host.PlayRegistered(1, ToOther("click OtherOther", "wait 1", "click OtherPrivacyPolicy", "wait 2",
                    "click fullScreenObj/CloseBtn", "wait 1", "click BackSceneBtn", "wait 1", "click OtherOfficialTwitter", "wait 1",
                    "click OtherGoTitle", "wait 2"));
                // The web view address carries a time query parameter after the page path.
                Assert.Contains("WebView: https://www.game-server.example/monster-dash/privacy?time=", output);
                Assert.Contains("OpenURL: https://twitter.example/monster_dash", output);
                // The last scene line in the output must be Title.
                Assert.EndsWith("scene Title", output.Split('\n').Last(l => l.StartsWith("scene ")));
            }
        }
    }

    /// <summary>
    /// xUnit runs classes of one collection one at a time; this test writes static Engine.Hosts and
    /// ApiClientConfig.
    /// </summary>
    [Collection("Engine")]
    public class DataMigrationInfoTests
    {
        [Fact]
        public void TheInfoIsAskedForThePlayerIdGiven()
        {
            using (GameServer server = GameServer.Start())
            {
                // Mapping the client's host name to the local port sends its requests to this
                // server.
                Engine.Hosts["api.prod.game-server.example"] = "127.0.0.1:" + server.Port;
                ApiClientConfig.server = "https://api.prod.game-server.example/monster-dash/";
                ApiClientConfig.playerId = 1;
                var info = new DataMigrationInfoApiClient();
                // The request names player 3 while the configured player is 1; the result must be
                // for 3.
                info.Request(3);
                // Polls up to 2000 times, 5 ms apart, about ten seconds, before the result is
                // read.
                for (int i = 0; i < 2000 && !info.CheckUpdateComplete(); i++) Thread.Sleep(5);
                Assert.True(info.GetResult().isMigrationData);
                Assert.Equal(3, info.GetResult().dataMigrationResultPacket.playerId);
            }
        }
    }
}
