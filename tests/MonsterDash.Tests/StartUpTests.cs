/*
 * Checks the client's start-up path from the intro to Home by reading the scene names it logs and
 * the server's stored player state. Scenes collects each logged scene in order, so tests compare
 * whole sequences and skip the scenes of earlier runs when one host plays several starts. Tutorial
 * scripts the tutorial race from its first dialog to Home; the registration test plays only its
 * first seven commands before quitting, then the whole list on the next start. Changes made to the
 * server state before a Play, such as access dates, menu flags or maintenance, decide which scenes
 * appear.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using StandIn;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The start: Intro, Title, Download, StartUp, Regist, LoginBonus, SeasonResult, Error, Menu and Home.</summary>
    public class StartUpTests
    {
        static string[] FromStart(params string[] commands) { return ExampleHost.ToHome.Concat(commands).ToArray(); }

        static string[] Scenes(string output)
        {
            // A line "scene Race" gives "Race": the six characters of the prefix are cut and
            // surrounding spaces trimmed.
            return output.Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Substring(6).Trim()).ToArray();
        }

        /// <summary>
        /// The tutorial race: its dialogs (the first runner chosen after the first; start, auto move, switch, skill, goal),
        /// the results (a first clear's crystal), the clear dialog, and on to Home.
        /// </summary>
        static readonly string[] Tutorial = new[] { "until tutDialog/OKBtn", "click tutDialog/OKBtn", "wait 1", "click UI/RaceStart/selectOkButtonObject" }
            .Concat(Enumerable.Repeat(new[] { "until tutDialog/OKBtn", "click tutDialog/OKBtn", "wait 1" }, 5).SelectMany(c => c))
            .Concat(new[] { "until UI/RaceResult/TapNext", "click UI/RaceResult/TapNext", "until UI/SingleResult/TapNext", "click UI/SingleResult/TapNext",
                "until UI/BonusResult/rewardResult/baseObject/TapNext", "wait 3", "click UI/BonusResult/rewardResult/baseObject/TapNext",
                "until UI/BonusResult/TapNext", "click UI/BonusResult/TapNext", "until UI/ResultUp/TapNext", "wait 5", "click UI/ResultUp/TapNext",
                "until tutDialog/OKBtn", "click tutDialog/OKBtn", "wait 20" }).ToArray();

        /// <summary>
        /// A new device registers and quits during the tutorial race; the next start's Regist runs the tutorial race again
        /// to its end, and Loading completes the tutorial.
        /// </summary>
        [Fact]
        public void ANewDeviceRegistersWithANameAndAStarter()
        {
            using (var host = new ExampleHost())
            {
                // OK is clicked once before any name is typed, and Take(7) stops after the start
                // dialog, the leader's choice and one more dialog, leaving the tutorial race
                // unfinished when the run quits.
                string output = host.Play("new-device", FromStart(new[] { "click AgreeBtn", "wait 2", "click InputPlayerNameArea/OKBtn", "wait 1",
                    "type InputPlayerNameArea/Name Taro", "click InputPlayerNameArea/OKBtn", "wait 5", "click Water/MonsterBtn", "wait 2",
                    "click OKBtn", "wait 8", "click tutDialog/OKBtn", "wait 16" }.Concat(Tutorial.Take(7)).ToArray()));
                Assert.Equal(new[] { "Intro", "Title", "Download", "StartUp", "Regist", "Race" }, Scenes(output));
                JObject player = host.Server.State.Players.Single(p => (string)p["uid"] == "new-device");
                Assert.Equal("Taro", (string)player["playerProfilePacket"]["playerName"]);
                Assert.Equal(4, (int)player["playerMonsterPacketList"][0]["monsterId"]);
                Assert.Equal(1, output.Split('\n').Count(l => l.StartsWith("uiManager.playerName"))); // the empty name was not taken
                // The second start is appended to the same output, so scene lists keep counting
                // from the first run.
                output += host.Play("new-device", FromStart(new[] { "click tutDialog/OKBtn", "wait 16" }.Concat(Tutorial).Append("screen").ToArray()));
                // Skip(9) drops the first run's six scenes and the second run's Intro, Title and
                // Download; Regist reruns the tutorial race, and Loading then leads to Menu and
                // Home.
                Assert.Equal(new[] { "StartUp", "Regist", "Race", "Loading", "Menu", "Home" }, Scenes(output).Skip(9));
                Assert.DoesNotContain("until: gave up", output); // each dialog and result came
                Assert.Equal("COMPLETE", (string)player["playerStatusPacket"]["tutorialStatusCode"]);
                Assert.Contains("billingItemLabel \"" + player["crystalEntity"]["freeCrystal"] + "\"", output); // the tutorial's Home, logged in
                Assert.DoesNotContain("Exception", output);
                // A third start goes from StartUp straight to Menu, with no Regist, once the
                // tutorial is complete.
                Assert.Equal(new[] { "StartUp", "Menu", "Home" }, Scenes(host.Play("new-device", FromStart())).Skip(3));
            }
        }

        [Fact]
        public void ARegisteredPlayerLogsInToHome()
        {
            using (var host = new ExampleHost())
            {
                // Player 1's stored name, 10 crystals and 3 unread mails appear on Home.
                string output = host.PlayRegistered(1, FromStart("screen"));
                Assert.Equal(new[] { "Intro", "Title", "Download", "StartUp", "Menu", "Home" }, Scenes(output));
                Assert.Contains("playerNameLabel \"ダッシュ太郎\"", output);
                Assert.Contains("billingItemLabel \"10\"", output);
                Assert.Contains("mailBoxUnreadObj \"3\"", output);
            }
        }

        /// <summary>
        /// A season result on the first login of the day: SeasonResult, then the login bonus (its crystal given), then Home
        /// opens the notice (HOME_NOTICE on); a second start that day goes straight to Home.
        /// </summary>
        [Fact]
        public void TheFirstLoginOfTheDayShowsTheLoginBonusAndASeasonResultComesFirst()
        {
            using (var host = new ExampleHost())
            {
                JObject player = host.Server.State.Player(2);
                // A last access two days back makes this start the day's first login; enabling
                // HOME_NOTICE makes Home open the notice.
                player["lastAccessDate"] = ServerState.Now.AddDays(-2);
                host.Server.State.GameData["menuPacketList"].Single(m => (string)m["menuIdCode"] == "HOME_NOTICE")["menuStatusCode"] = "ENABLE";
                string output = host.Play(host.Installed(2), "wait 6", "click TapScreen", "until NextBtn", "wait 1", "screen", "click NextBtn",
                    "until loginBonusNameLabel", "wait 1", "screen", "click NextBtn", "wait 10", "screen");
                // Skip(3) drops Intro, Title and Download, leaving SeasonResult ahead of
                // LoginBonus.
                Assert.Equal(new[] { "StartUp", "SeasonResult", "LoginBonus", "Menu", "Home" }, Scenes(output).Skip(3));
                Assert.Contains("seasonLabel \"3\"", output);
                Assert.Contains("honorPointLabel \"240\"", output);
                Assert.Contains("loginBonusNameLabel \"ログインボーナス\"", output);
                Assert.Contains("loginBonusDayLabel \"1\"", output);
                Assert.Contains("rewardItemNameLabel \"クリスタル x1\"", output);
                Assert.Contains("billingItemLabel \"4\"", output); // 3 and the bonus's crystal
                Assert.Contains("WebView: https://www.game-server.example/monster-dash/notice", output);
                Assert.DoesNotContain("Exception", output);
                // A second start the same day goes straight to Home, and the crystals stay at 4,
                // so the bonus is paid once.
                Assert.Equal(new[] { "StartUp", "Menu", "Home" }, Scenes(host.Play(host.Installed(2), FromStart())).Skip(3));
                Assert.Equal(4, (int)player["crystalEntity"]["freeCrystal"]);
            }
        }

        [Fact]
        public void AnAccountIsRestoredByPlayerIdAndTakeoverCode()
        {
            using (var host = new ExampleHost())
            {
                string output = host.Play("second-device", FromStart("click AgreeBtn", "wait 2", "click InputPlayerNameArea/TakeOverBtn", "wait 2",
                    "type InputDataTakeoverArea/PlayerId 000000003", "type InputDataTakeoverArea/Code K7Q2M9XA",
                    "click InputDataTakeoverArea/TakeOverBtn", "wait 5", "click infoDialog/OKBtn", "wait 20"));
                // The takeover moves player 3's account onto the new device's uid.
                Assert.Equal("second-device", (string)host.Server.State.Player(3)["uid"]);
                // Skip(4) drops Intro, Title, Download and the first StartUp, leaving Regist,
                // where the takeover is made, then a new StartUp.
                Assert.Equal(new[] { "Regist", "StartUp" }, Scenes(output).Skip(4).Take(2));
                Assert.Contains("Home", Scenes(output));
            }
        }

        [Fact]
        public void MaintenanceShowsTheErrorSceneAndGoesBackToTitle()
        {
            using (var host = new ExampleHost())
            {
                // A maintenance entry in the server state makes the start fail with its message.
                host.Server.State.Maintenance = new JObject { ["title"] = "メンテナンス", ["message"] = "ただいまメンテナンス中です" };
                string output = host.PlayRegistered(1, FromStart("screen", "click errDialog/OKBtn", "wait 3"));
                Assert.Contains("detailLabel \"ただいまメンテナンス中です\"", output);
                // Skip(2) drops Intro and Title: the error comes after Download, and its OK goes
                // back to Title.
                Assert.Equal(new[] { "Download", "Error", "Title" }, Scenes(output).Skip(2));
            }
        }

        [Fact]
        public void HomesPagerTurnsATeamOfFoursMonstersTheMarqueeShowsBannersGoWhereTheirTransViewSaysAndTheFooterSwitchesTabs()
        {
            using (var host = new ExampleHost())
            {
                // Team 0's fourth slot is set to 104, giving the pager a fourth monster to turn
                // to.
                host.Server.State.Player(1)["teamPacketList"][0]["playerMonsterMuidList"][3] = 104;
                // The first screen comes after one swipe and the second after three; the banner
                // click comes last.
                string output = host.PlayRegistered(1, FromStart("swipe pagedView", "wait 1", "screen", "swipe pagedView", "wait 1", "swipe pagedView",
                    "wait 1", "screen", "wait 4", "click Banner(Clone)/Tap", "wait 2"));
                Assert.Contains("monsterNameLabel \"アクアサーペント\"", output);
                // Only the text from the last "> screen" marker on is searched, so this name must
                // be on the screen after the third swipe.
                Assert.Contains("monsterNameLabel \"ヒノコ\"", output.Substring(output.LastIndexOf("> screen")));
                Assert.Contains("marqueeLabelObj \"イベント「炎の火山」開催中！\"", output);
                Assert.DoesNotContain("Exception", output);
                Assert.Equal("RaceStageSelect", Scenes(output).Last());
                // each tab's banner (game data: MonsterTop to the evolution goods, FriendTop to the invite, RaceTop to a stage)
                output = host.PlayRegistered(1, FromStart("click Footer/Monster", "wait 3", "click Banner/Tap", "wait 3", "click Footer/Friend", "wait 3",
                    "click Banner/Tap", "wait 3", "click Footer/Home", "wait 3", "click RaceBtn", "wait 3", "click Banner/Tap", "wait 3", "click Footer/Other", "wait 2"));
                // Skip(5) drops Intro, Title, Download, StartUp and Menu, so the list starts at
                // Home and then follows each tab and its banner's target.
                Assert.Equal(new[] { "Home", "MonsterTop", "MonsterEvolutionGoods", "FriendTop", "FriendInvite", "Home", "RaceTop", "RaceStageSelect", "OtherTop" },
                    Scenes(output).Skip(5));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
