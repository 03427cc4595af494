/*
 * Drives the race screens with scripted command lists and checks both the logged screen text and
 * the server's stored player state. Most tests first open a race series through the server's
 * race-api with Open and leave it running, so the client's next start resumes it; Return, Continue
 * and Run script that way back. Started is built from Return and Continue, so it must stay
 * declared after them: static fields initialise in textual order, and Concat would otherwise get
 * null. Labels turns the screen dumps into one value per screen, which the assertions index in
 * screen order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>
    /// The single race, from the race menus; or a race that a test opens through the stand-in's race-api as the menus do
    /// and leaves running, to which the program returns at its start.
    /// </summary>
    public class RaceTests
    {
        /// <summary>From the start to StartUp's question, yes: back to the race's result.</summary>
        static readonly string[] Return = { "wait 6", "click TapScreen", "wait 40", "click confirmDialogTypeB/RightBtn", "wait 20" };

        /// <summary>The first runner chosen (the leader, OK) and the race run to its end.</summary>
        static readonly string[] Run = { "wait 12", "click UI/RaceStart/selectOkButtonObject", "wait 60" };

        /// <summary>The failed race's result, then game over's continue (a crystal).</summary>
        static readonly string[] Continue = { "click UI/RaceResult/TapNext", "wait 5", "click confirmDialogTypeB/RightBtn" };

        /// <summary>Back to the race left running, continued, and its first runner chosen.</summary>
        static readonly string[] Started = Return.Concat(Continue).Concat(new[] { "wait 12", "click UI/RaceStart/selectOkButtonObject" }).ToArray();

        /// <summary>Each screen's value of a label (the first one under the path).</summary>
        static List<string> Labels(string output, string path)
        {
            // Each path segment becomes a name indented two spaces per depth: for
            // "UI/SingleResult/totalTimeParam" the pattern finds UI at two spaces, then on some
            // later line SingleResult at four, then totalTimeParam at six followed by a quoted
            // value, which is captured.
            string[] names = path.Split('/');
            // The lazy (?:.*\n)*? lets any lines lie between one name and the next, so the first
            // later line at the next depth matches, whether or not it is a direct child.
            string pattern = "\n" + string.Join(@"\n(?:.*\n)*?", names.Select((p, i) => new string(' ', 2 * (i + 1)) + p + (i < names.Length - 1 ? "(?: .*)?" : " \"([^\"]*)\"")));
            // Text before the first "> screen" is dropped, so index 0 is the first screen command;
            // a screen without the label adds an empty string, which keeps the indexes aligned
            // with the screens.
            return output.Split("> screen").Skip(1).Select(screen => Regex.Match(screen, pattern).Groups[1].Value).ToList();
        }

        /// <summary>
        /// Posts one race-api command as player 1: the packet goes as JSON in a form field named
        /// packet, and the reply's body is itself a JSON string, so it is parsed a second time;
        /// .Result blocks until the reply is in.
        /// </summary>
        internal static JObject Call(ExampleHost host, string cmd, object packet)
        {
            using (var http = new HttpClient())
            {
                http.DefaultRequestHeaders.Add("player-id", "1");
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "packet", JObject.FromObject(packet).ToString() } });
                var answer = JObject.Parse(http.PostAsync(host.Server.BaseUrl + "race-api?cmd=" + cmd, form).Result.Content.ReadAsStringAsync().Result);
                return JObject.Parse((string)answer["body"]);
            }
        }

        /// <summary>Opens the series (player 1's team, player 2's helper by default) and starts its first race.</summary>
        static string Open(ExampleHost host, int raceSeriesId, int teamId = 0, int helper = 2)
        {
            string rsuid = (string)Call(host, "race-series-start", new { raceSeriesId, raceSeriesStartTeamPacketList = new[] { new { playerId = 1, teamId, extraMemberPlayerId = helper } } })["rsuid"];
            // The race is started and never finished, so the series stays in player 1's state for
            // the client's next start to resume.
            Call(host, "race-start", new { rsuid, activePlayerIdList = new[] { 1 } });
            return rsuid;
        }

        [Fact]
        public void ASingleRaceRunsToTheGoalAndItsRewardsAreStored()
        {
            using var host = new ExampleHost();
            host.Server.State.Player(1)["playerStageRecordPacketList"] = new JArray(); // a first clear, which pays a crystal
            // The four screen commands fall after the race result, after SingleResult, after the
            // bonus and after ResultUp, so Labels indexes 0 to 3 read SingleResult, BonusResult,
            // ResultUp and the menu header.
            string output = host.PlayRegistered(1, ExampleHost.ToHome.Concat(new[] { "click RaceBtn", "wait 3", "click SinglePlayBtn", "wait 3",
                "click 00001-1_StageSelectBtnArea/StageSelectBtn", "wait 2", "click 00001-1-101_SubStageBtn/StageSelectSubBtn", "wait 3",
                "click HelperSelectBtn", "wait 3", "click OKBtn", "wait 9", "click UI/RaceStart/selectOkButtonObject", "wait 70",
                "click UI/RaceResult/TapNext", "wait 10", "screen", "click UI/SingleResult/TapNext", "wait 20", "screen", "until UI/BonusResult/rewardResult/baseObject/TapNext", "wait 3",
                "click UI/BonusResult/rewardResult/baseObject/TapNext", "until UI/BonusResult/TapNext", "click UI/BonusResult/TapNext", "wait 10", "screen",
                "click UI/ResultUp/TapNext", "wait 20", "screen" }).ToArray());
            var player = host.Server.State.Player(1);
            var status = player["playerStatusPacket"];
            var time = Labels(output, "UI/SingleResult/totalTimeParam")[0];
            Assert.Matches(@"^\d\d:\d\d:\d\d$", time);
            Assert.Equal(time, Labels(output, "UI/SingleResult/raceTimeListParentObject/ResultRaceTime00/timeParam")[0]);
            Assert.Equal((int)status["gold"] - 5000, int.Parse(Labels(output, "UI/BonusResult/goldParam")[1]));
            Assert.Equal("6", Labels(output, "UI/ResultUp/newLevelParam")[2]);
            Assert.Equal(6, (int)status["level"]);
            Assert.Null(player["raceSeries"]);
            Assert.Equal((string)status["gold"], Labels(output, "Menu/goldLabel")[3].Replace(",", "")); // the header after the race, as the server holds it
            // Player 1 starts with 10 crystals, so 11 is the single crystal of the first clear,
            // both stored and shown.
            Assert.Equal(11, (int)player["crystalEntity"]["freeCrystal"]);
            Assert.Equal("11", Labels(output, "Menu/billingItemLabel")[3]);
            Assert.DoesNotContain("Exception", output);
            Assert.DoesNotContain("Error:", output); // nor an error as the Race scene is built
        }

        [Fact]
        public void ARaceLeftAtARestartResumesFromStartUpAndAContinueFinishesIt()
        {
            using var host = new ExampleHost();
            Open(host, 101);
            // Return resumes the race Open left running, Continue takes the continue after its
            // failed result, and Run finishes it.
            string output = host.PlayRegistered(1, Return.Concat(Continue).Concat(Run).Concat(new[] { "wait 10", "click UI/RaceResult/TapNext", "wait 10", "screen" }).ToArray());
            var player = host.Server.State.Player(1);
            Assert.Contains("tournamentTitleParam \"草原レース1\"", output);
            // 10 crystals less the one continue.
            Assert.Equal(9, (int)player["crystalEntity"]["freeCrystal"]);
            Assert.Null(player["raceSeries"]);
        }

        [Fact]
        public void TheRunnersStaminaRunsDownAndASwitchBringsTheNextOneIn()
        {
            using var host = new ExampleHost();
            Open(host, 101);
            string output = host.PlayRegistered(1, Started.Concat(new[] { "wait 12", "screen", "swipe UI/MonsterUIArea/2/scrollMe 0 -100", "wait 4", "screen" }).ToArray());
            var first = Labels(output, "UI/MonsterUIArea/1/staminaGauge/param").Select(int.Parse).ToList();
            var second = Labels(output, "UI/MonsterUIArea/2/staminaGauge/param").Select(int.Parse).ToList();
            // Runner 1 has spent stamina by screen 0 and, switched out by the swipe, recovers by
            // screen 1; the joined values serve as the failure message.
            Assert.True(first[0] < 100 && first[1] > first[0], string.Join(",", first));
            Assert.True(second[1] < second[0], string.Join(",", second));

            // two Lv1 monsters (team 2 and player 3's helper) run out of stamina on series 102 and still reach the race's end
            Open(host, 102, 1, 3);
            // The same host is reused: Open leaves a new series running, and a clear time on the
            // result shows the race reached its end.
            output = host.PlayRegistered(1, Started.Concat(new[] { "wait 60", "screen" }).ToArray());
            Assert.Matches(@"^\d\d:\d\d:\d\d$", Labels(output, "UI/RaceResult/clearTimeParam")[0]);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ACheckPointItemAndASkillRaiseTheRunnersSpeed()
        {
            using var host = new ExampleHost();
            Open(host, 101);
            string output = host.PlayRegistered(1, Started.Concat(new[] { "wait 11", "screen", "wait 2", "screen", "wait 1", "swipe UI/MonsterUIArea/2/scrollMe 0 -100",
                "wait 11", "screen", "click UI/MonsterUIArea/2/skillObject", "wait 1", "screen" }).ToArray());
            var speeds = Labels(output, "UI/RankSpeedArea/speedParam2").Select(int.Parse).ToList();
            // Speed rises across each pair: the checkpoint item falls between screens 0 and 1,
            // runner 2's skill between screens 2 and 3.
            Assert.True(speeds[1] > speeds[0] && speeds[3] > speeds[2], string.Join(",", speeds));
            var laps = Labels(output, "UI/lapTime/lapTimeParam").Select(l => System.TimeSpan.ParseExact(l, @"mm\:ss\:ff", null).TotalSeconds).ToList();
            // Precision 1 rounds both values to one decimal, so the gap across the two-second wait
            // must fall between about 1.95 and 2.05 seconds.
            Assert.Equal(2.0, laps[1] - laps[0], 1); // the lap clock keeps real time
        }

        [Fact]
        public void TimeOverIsGameOverAndAContinueRunsTheRaceAgain()
        {
            using var host = new ExampleHost();
            // The 75-second wait carries the race past its time, so its result leads to game over,
            // whose continue is then taken.
            Open(host, 101, 1, -1);
            string output = host.PlayRegistered(1, Started.Concat(new[] { "wait 75", "click UI/RaceResult/TapNext", "wait 5", "screen",
                "click confirmDialogTypeB/RightBtn", "wait 20" }).ToArray());
            var player = host.Server.State.Player(1);
            Assert.Contains("Race_GameOver_Continue_Title", output);
            // 10 crystals less the continue inside Started and this one gives 8, and the series
            // counts both continues.
            Assert.Equal(8, (int)player["crystalEntity"]["freeCrystal"]);
            Assert.Equal(2, (int)player["raceSeries"]["continues"]);
        }

        [Fact]
        public void PauseStopsTheRaceAndRetireEndsTheSeriesAsRetired()
        {
            using var host = new ExampleHost();
            string rsuid = Open(host, 101);
            // Screens 0 and 1 are three seconds apart while paused; the left button resumes and
            // screen 2 follows three seconds later; a second pause then takes the right button and
            // confirms, which retires the series.
            string output = host.PlayRegistered(1, Started.Concat(new[] { "wait 10", "click UI/PauseBtn", "wait 1", "screen", "wait 3", "screen", "click confirmDialogTypeB/LeftBtn", "wait 3", "screen",
                "click UI/PauseBtn", "wait 3", "click confirmDialogTypeB/RightBtn", "wait 3", "click confirmDialogTypeA/RightBtn", "wait 5" }).ToArray());
            var laps = Labels(output, "UI/lapTime/lapTimeParam");
            // The lap clock stays put over three paused seconds, then moves after resuming.
            Assert.Equal(laps[0], laps[1]);
            Assert.NotEqual(laps[1], laps[2]);
            // Retiring moves the series' rsuid into retiredRaceSeries and clears the running
            // series.
            Assert.Contains(rsuid, host.Server.State.Player(1)["retiredRaceSeries"].Select(r => (string)r));
            Assert.Null(host.Server.State.Player(1)["raceSeries"]);
        }
    }
}
