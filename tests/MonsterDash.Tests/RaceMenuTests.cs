/*
 * Plays the race menus for player 1 from Home's race button up to the Race scene's load, checking
 * dumped screens, the order of scenes and the server state. Play stamps the last stamina date with
 * the server's now, so no recovery time has passed, then routes to the chosen play button. Scenes
 * lists every scene line in order, so Last and TakeLast show where a run ended. The stage arrays
 * are button paths naming a stage area and then its sub stage.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The race menus, from Home's race button up to the Race scene's load.</summary>
    public class RaceMenuTests
    {
        /// <summary>
        /// The first click opens the stage, the second the race under it.
        /// </summary>
        static readonly string[] Stage1Race1 = { "click 00001-1_StageSelectBtnArea/StageSelectBtn", "wait 2", "click 00001-1-101_SubStageBtn/StageSelectSubBtn", "wait 3" };

        static readonly string[] Stage5Race1 = { "click 00002-5_StageSelectBtnArea/StageSelectBtn", "wait 2", "click 00001-5-501_SubStageBtn/StageSelectSubBtn", "wait 3" };

        /// <summary>
        /// Player 1 (level 5, stamina 20 of 30 with no recovery under way, 10 crystals, stage 1 cleared) goes from Home to
        /// the race top, takes single play (or the button given) and plays on.
        /// </summary>
        static string Play(ExampleHost host, string mode, params string[] commands)
        {
            // With no time passed, stamina stays 20 during the run, so costs can be checked
            // exactly.
            Player(host)["playerStatusPacket"]["lastStaminaDate"] = StandIn.ServerState.Now;
            return host.PlayRegistered(1, ExampleHost.ToHome.Concat(new[] { "click RaceBtn", "wait 3", "click " + mode, "wait 3" }).Concat(commands).ToArray());
        }

        static JObject Player(ExampleHost host) { return host.Server.State.Player(1); }

        /// <summary>
        /// Multiline mode lets ^ match at each line start; group 1 is the scene name.
        /// </summary>
        static string[] Scenes(string output) { return Regex.Matches(output, @"(?m)^scene (\w+)").Select(m => m.Groups[1].Value).ToArray(); }

        [Fact]
        public void StageSelectListsTheOpenStagesAndRefusesTheClosedOnes()
        {
            using var host = new ExampleHost();
            // Stage 7 and race 502 are both picked and refused, each leaving a dialog dumped and
            // closed; race 501 then goes through.
            string output = Play(host, "SinglePlayBtn", "screen", "click 00003-7_StageSelectBtnArea/StageSelectBtn", "wait 3", "screen",
                "click infoDialog/OKBtn", "wait 2", "click 00002-5_StageSelectBtnArea/StageSelectBtn", "wait 2",
                "click 00002-5-502_SubStageBtn/StageSelectSubBtn", "wait 3", "screen", "click infoDialog/OKBtn", "wait 2",
                "click 00001-5-501_SubStageBtn/StageSelectSubBtn", "wait 3");
            Assert.Contains("stageNameLabel \"はじまりの草原\"", output);
            Assert.Contains("stageNameLabel \"きまりの谷\"", output);
            Assert.Contains("stageNameLabel \"あしたの海岸\"", output);
            Assert.DoesNotContain("stageNameLabel \"ひみつの洞窟\"", output); // its key stage is not cleared
            Assert.DoesNotContain("stageNameLabel \"まだの山\"", output); // not open yet
            Assert.DoesNotContain("stageNameLabel \"炎の火山\"", output); // an event stage
            Assert.Contains("Menu_Race_SpecialEventStageAnnounceDialogTitle", output);
            Assert.Contains("Menu_Race_ShortageMaxStaminaDialogTitle", output);
            // Race 501 was accepted, so the run ends on helper select.
            Assert.Equal("RaceHelperSelect", Scenes(output).Last());
        }

        [Fact]
        public void HelpersAreListedSortedAndNoHelperIsOfferedWhereTheEntryRulesAllowIt()
        {
            using var host = new ExampleHost();
            // Dumps stage 5's helpers, goes back, opens stage 1's helpers and sorts them by
            // Property.
            string output = Play(host, "SinglePlayBtn", Stage5Race1.Concat(new[] { "screen", "click BackSceneBtn", "wait 3" }).Concat(Stage1Race1)
                .Concat(new[] { "click SortBtn", "wait 2", "click Menu/sortDialog/PropertyBtn", "click Menu/sortDialog/OKBtn", "wait 4", "screen" }).ToArray());
            // Each name shows once per helper list, twice in all.
            Assert.Equal(2, Regex.Matches(output, @"(?m)^\s+playerNameLabel ""モンスター花子""").Count);
            Assert.Equal(2, Regex.Matches(output, @"(?m)^\s+playerNameLabel ""かけっこ次郎""").Count);
            Assert.Single(Regex.Matches(output, @"NoHelperSelectBtn\(Clone\)")); // stage 5 has entry rules, stage 1 none
            // sorted by passive skill: player 4's monster has two skills and is listed under each
            string sorted = output.Substring(output.LastIndexOf("> screen"));
            Assert.Matches(@"skillNameLabel ""スタミナ回復""\s+HelperSelectBtn\(Clone\)\s+[\s\S]*?playerNameLabel ""はやて四郎""", sorted);
            Assert.Matches(@"skillNameLabel ""スピードアップ""\s+HelperSelectBtn\(Clone\)\s+[\s\S]*?playerNameLabel ""はやて四郎""", sorted);
        }

        [Fact]
        public void ATeamThatBreaksTheEntryRulesIsRejectedWithItsMonstersAndAValidOneStarts()
        {
            using var host = new ExampleHost();
            // Goes without a helper, so team 1 is checked against stage 5's rules, rejected, then
            // team 2 is swiped to and sent.
            string output = Play(host, "SinglePlayBtn", Stage5Race1.Concat(new[] { "click NoHelperSelectBtn(Clone)", "wait 3", "click OKBtn", "wait 2", "screen",
                "click RaceEntryRejectOkBtn", "wait 2", "screen", "swipe Teams", "wait 1", "click OKBtn", "wait 5" }).ToArray());
            // The dialog's text runs from RejectEntry up to the next top-level object.
            string dialog = output.Substring(output.IndexOf("    RejectEntry []"));
            dialog = dialog.Substring(0, dialog.IndexOf("  RaceSeriesStartApiManager"));
            Assert.Contains("detailLabel \"レア1の炎と木のモンスター、同じモンスターは1体まで\"", dialog);
            // team 1 holds monsters 1 (fire, rare 3), 3 (water, rare 3) and 6 (wood, rare 1): the first two are rejected
            Assert.Contains("[Ficon_frame00]", dialog);
            Assert.Contains("[Ficon_frame01]", dialog);
            Assert.DoesNotContain("[Ficon_frame02]", dialog);
            // The last dump, taken after closing, has no rejection dialog.
            Assert.DoesNotContain("    RejectEntry []", output.Substring(output.LastIndexOf("> screen")));
            // team 2 (monster 2, fire, rare 1) keeps the rules
            Assert.Equal("Race", Scenes(output).Last());
            var race = Player(host)["raceSeries"]["race"];
            Assert.Equal(501, (int)race["raceSeriesId"]);
            // The race holds team 2's single monster, id 2.
            Assert.Equal(new[] { 2 }, race["raceTeamPacketList"][0]["raceMonsterPacketList"].Select(m => (int)m["monsterId"]));
        }

        [Fact]
        public void AValidTeamStartsTheRaceSeriesForHalfStaminaInTheCampaignAndTheRaceSceneLoads()
        {
            using var host = new ExampleHost();
            // The quest kind is switched before picking stage 2's race 201 and a helper.
            string output = Play(host, "SinglePlayBtn", "click SwitchQuestKindBtn", "wait 3", "click 00001-2_StageSelectBtnArea/StageSelectBtn", "wait 2",
                "click 00001-2-201_SubStageBtn/StageSelectSubBtn", "wait 3", "click HelperSelectBtn", "wait 3", "click OKBtn", "wait 5");
            Assert.Equal("Race", Scenes(output).Last());
            var series = Player(host)["raceSeries"];
            Assert.Equal(201, (int)series["start"]["raceSeriesId"]);
            Assert.Equal(15, (int)Player(host)["playerStatusPacket"]["nowStamina"]); // 10, halved
            // Team 1's three monsters come first, and the helper's follows as the fourth.
            var team = series["race"]["raceTeamPacketList"][0]["raceMonsterPacketList"];
            Assert.Equal(new[] { 1, 3, 6 }, team.Take(3).Select(m => (int)m["monsterId"]));
            Assert.Equal("EXTRA_MEMBER", (string)team[3]["teamMemberCode"]);
        }

        [Fact]
        public void WithoutStaminaTheRaceIsRefusedAndStaminaRecoveryIsOffered()
        {
            using var host = new ExampleHost();
            // Two stamina is below the race's cost.
            Player(host)["playerStatusPacket"]["nowStamina"] = 2;
            // The right button of the shortage dialog takes the recovery.
            string output = Play(host, "SinglePlayBtn", Stage1Race1.Concat(new[] { "screen", "click confirmDialogTypeB/RightBtn", "wait 4" }).ToArray());
            Assert.Contains("titleLabel \"Menu_Race_ShortageCostDialogTitle\"", output);
            Assert.DoesNotContain("scene RaceHelperSelect", output);
            // Stamina is filled to its maximum of 30 for one crystal, 10 down to 9.
            Assert.Equal(30, (int)Player(host)["playerStatusPacket"]["nowStamina"]);
            Assert.Equal(9, (int)Player(host)["crystalEntity"]["freeCrystal"]);
        }

        [Fact]
        public void AWrongTournamentCodeIsRefused()
        {
            using var host = new ExampleHost();
            // Enters 12345, which no tournament has.
            string output = Play(host, "FriendMultiPlayBtn", "click ParticipateBtn", "wait 3", "click OneBtn", "click TwoBtn", "click ThreeBtn",
                "click FourBtn", "click FiveBtn", "click ParticipateBtn", "wait 3", "screen", "click confirmDialogTypeB/LeftBtn", "wait 2", "screen");
            Assert.Contains("detailLabel \"コード 12345 の大会はありません\"", output);
            // After the left button the first place of the code shows "-" again.
            Assert.Contains("0 \"-\"", output.Substring(output.LastIndexOf("> screen")));
            Assert.DoesNotContain("scene RaceHelperSelect", output);
        }

        [Fact]
        public void ATeamFromTheHistoryIsUsedAgain()
        {
            using var host = new ExampleHost();
            // series 101 entered with team 2 (monster 104 alone): its history is that team, no longer the seeded one
            RaceTests.Call(host, "race-series-start", new { raceSeriesId = 101, raceSeriesStartTeamPacketList = new[] { new { playerId = 1, teamId = 1, extraMemberPlayerId = -1 } } });
            string output = Play(host, "SinglePlayBtn", Stage1Race1.Concat(new[] { "click HelperSelectBtn", "wait 3", "click RaceTeamHistoryBtn", "wait 3",
                "click RaceHistoryApplyBtn", "wait 3" }).ToArray());
            // History opens from team select and applying it returns there.
            Assert.Equal(new[] { "RaceTeamSelect", "RaceTeamHistory", "RaceTeamSelect" }, Scenes(output).TakeLast(3));
            // Applying the history rewrote team 1 to 104 with its other three slots at -1.
            Assert.Equal(new[] { 104L, -1L, -1L, -1L }, Player(host)["teamPacketList"][0]["playerMonsterMuidList"].Select(m => (long)m));
        }
    }
}
