using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Gallerex.MonsterDash.Race;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>
    /// Multi play over the realtime stand-in: two registered players, each its own program, against one
    /// server; player 1 (ダッシュ太郎) holds, player 2 (モンスター花子) joins.
    /// </summary>
    public class MultiPlayTests
    {
        /// <summary>
        /// Indexed by digit value; Join types the code digit by digit through d - '0'.
        /// </summary>
        static readonly string[] Digits = { "ZeroBtn", "OneBtn", "TwoBtn", "ThreeBtn", "FourBtn", "FiveBtn", "SixBtn", "SevenBtn", "EightBtn", "NineBtn" };

        /// <summary>From Home to the race top and a play's button (friend and party play lead to the entry select).</summary>
        static IEnumerable<string> ToPlay(string play)
        {
            return ExampleHost.ToHome.Concat(new[] { "click RaceBtn", "wait 5", "click " + play, "wait 5" });
        }

        /// <summary>The stage of the play (the only one), a helper and the first team; OK goes to the room.</summary>
        static readonly string[] Entry = { "click StageSelectBtn", "wait 3", "click StageSelectSubBtn", "wait 5", "click HelperSelectBtn", "wait 5", "click OKBtn" };

        /// <summary>The owner holds a friend or party tournament.</summary>
        static IEnumerable<string> Hold(string play)
        {
            return ToPlay(play).Concat(new[] { "click HoldingBtn", "wait 5" }).Concat(Entry);
        }

        /// <summary>The guest joins by the code, takes a helper and its first team; OK goes to the room.</summary>
        static IEnumerable<string> Join(string play, int code)
        {
            // The first ParticipateBtn opens code entry and the second submits the typed code.
            return ToPlay(play).Concat(new[] { "click ParticipateBtn", "wait 5" }).Concat(code.ToString().Select(d => "click " + Digits[d - '0']))
                .Concat(new[] { "click ParticipateBtn", "wait 5", "click HelperSelectBtn", "wait 5", "click OKBtn" });
        }

        /// <summary>From the multi result on: the bonus result (its first clear reward) and Loading to Home.</summary>
        static readonly string[] ToHome = { "click UI/MultiResult/TapNext", "wait 10", "click UI/BonusResult/rewardResult/baseObject/TapNext",
            "until UI/BonusResult/TapNext", "screen", "click UI/BonusResult/TapNext", "wait 20" };

        /// <summary>Player 1's level up on the way to Home.</summary>
        static readonly string[] LevelUp = { "click UI/ResultUp/TapNext", "wait 20", "screen" };

        /// <summary>The party owner publishes the room's code (party-match-open) and shows it.</summary>
        static IEnumerable<string> Publish()
        {
            return Hold("PartyPlayBtn").Concat(new[] { "wait 3", "click RaceHoldPartyMatchCodeBtn", "until NextBtn", "screen" });
        }

        /// <summary>The packet of the type that the room sent to the player.</summary>
        static JObject Sent(ExampleHost host, int code, int playerId, string type)
        {
            // Single throws unless the room sent that player exactly one packet of that type.
            return host.Server.State.Rooms[code].Sent.Single(s => s.Key == playerId && (string)s.Value["type"] == type).Value;
        }

        static void WaitForOwnerInRoom(ExampleHost host, int code)
        {
            // The guest may only join by code once the owner is in the room; joining earlier would
            // find no room.
            host.WaitFor(s => s.Rooms.ContainsKey(code) && s.Rooms[code].Players.Any());
        }

        [Fact]
        public async Task FriendMatchOpensAndTheFriendEntersByItsCode()
        {
            using var host = new ExampleHost();
            // The code is read before holding, because the held room takes the next match code.
            int code = host.Server.State.NextMatchCode;
            // The owner's task is awaited only after the guest finishes, so both programs run at
            // once.
            var owner = host.Start(1, Hold("FriendMultiPlayBtn").Concat(new[] { "until StartBtn", "screen", "click StartBtn", "until Race" }).ToArray());
            WaitForOwnerInRoom(host, code);
            string guest = await host.Start(2, Join("FriendMultiPlayBtn", code).Concat(new[] { "until Players/1/background", "screen", "until Race" }).ToArray());
            Assert.Contains("FriendMatchCode \"" + code + "\"", await owner);
            Assert.Contains("playerNameLabel \"モンスター花子\"", await owner);
            Assert.Contains("playerNameLabel \"ダッシュ太郎\"", guest);
            Assert.DoesNotContain("  StartBtn", guest);
            Assert.Contains("scene Race\n", guest);
        }

        [Fact]
        public async Task PartyRoomsCodeLetsASecondPlayerJoinAndBothLoadTheSameRace()
        {
            using var host = new ExampleHost();
            int code = host.Server.State.NextMatchCode;
            var owner = host.Start(1, Publish().Concat(new[] { "click NextBtn", "until StartBtn", "click StartBtn", "until Race" }).ToArray());
            // A party room accepts its code only once it is open; the not-open test shows the
            // dialog a guest gets otherwise.
            host.WaitFor(s => s.Rooms.ContainsKey(code) && s.Rooms[code].Open);
            string guest = await host.Start(2, Join("PartyPlayBtn", code).Concat(new[] { "until Race" }).ToArray());
            Assert.Contains("PartyMatchCode \"" + code + "\"", await owner);
            Assert.Contains("scene Race\n", await owner);
            Assert.Contains("scene RacePartyMatching", guest);
            Assert.Contains("scene Race\n", guest);
            // Identical GET_READY packets mean both players load the same race.
            Assert.Equal(Sent(host, code, 1, "GET_READY").ToString(), Sent(host, code, 2, "GET_READY").ToString());
        }

        [Fact]
        public async Task BothPlayersRaceTheSameRaceEachTeamInItsOwnLane()
        {
            using var host = new ExampleHost();
            int code = host.Server.State.NextMatchCode;
            string[] race = { "until Race", "until UI/RaceStart/selectOkButtonObject", "click UI/RaceStart/selectOkButtonObject", "wait 20", "screen",
                "until UI/MultiResult/TapNext", "screen" };
            // the owner, who has cleared the series before (no first clear reward), enters its second team: one monster that
            // tires and misses the goal
            ((JArray)host.Server.State.Player(1)["playerStageRecordPacketList"]).Add(JObject.Parse("{ stageId: 3, clearFlag: true, entryFlag: true,"
                + " playerRaceSeriesRecordPacketList: [ { raceSeriesId: 301, raceSeriesTrophyCode: 'NONE', raceRecord: 90.5, clearFlag: true, entryFlag: true } ] }"));
            int gold = (int)host.Server.State.Player(1)["playerStatusPacket"]["gold"];
            // SkipLast(1) drops Entry's OK so the owner can swipe to its second team first; it has
            // no first clear reward to tap through.
            var owner = host.Start(1, Hold("FriendMultiPlayBtn").SkipLast(1).Concat(new[] { "swipe Teams", "wait 3", "click OKBtn", "until StartBtn", "click StartBtn" })
                .Concat(race).Concat(ToHome.Where(c => !c.Contains("rewardResult"))).Concat(LevelUp).ToArray());
            WaitForOwnerInRoom(host, code);
            string guest = await host.Start(2, Join("FriendMultiPlayBtn", code).Concat(race).Concat(ToHome).ToArray());
            foreach (string output in new[] { await owner, guest })
            {
                Assert.Contains("nameParam \"ダッシュ太郎\"", output);
                Assert.Contains("nameParam \"モンスター花子\"", output);
                Assert.DoesNotContain("Exception", output);
                Assert.Matches("(?s)scene Loading\n.*scene Home\n", output);
            }
            // Each player's own GET_READY gives the lane map keyed by playerId; both maps must
            // agree.
            var lanes = new[] { 1, 2 }.Select(id => Sent(host, code, id, "GET_READY")["racePacket"]["raceTeamPacketList"]
                .ToDictionary(t => (int)t["playerId"], t => (string)t["courseLaneCode"])).ToList();
            Assert.Equal("LANE_1", lanes[0][1]);
            Assert.Equal("LANE_2", lanes[0][2]);
            Assert.Equal(lanes[0], lanes[1]);
            // the host's race-end and race-series-end end it on both sides: both result screens show the same ranks
            var shown = new[] { await owner, guest }.Select(MultiResult).ToList();
            var records = new[] { 1, 2 }.Select(id => host.Server.State.Player(id)["playerStageRecordPacketList"].Single(r => (int)r["stageId"] == 3)
                ["playerRaceSeriesRecordPacketList"].Single()).ToList();
            // The guest's time is its stored record, formatted by LapTime.ConverLapTime; the
            // owner, who missed the goal, shows the not-cleared text.
            Assert.Matches("re_ranking01]\n *nameParam \"モンスター花子\"\n *timeParam \"" + LapTime.ConverLapTime((float)records[1]["raceRecord"]) + "\"", shown[0]);
            Assert.Matches("re_ranking02]\n *nameParam \"ダッシュ太郎\"\n *timeParam \"Race_Result_NotClaerTime\"", shown[0]);
            Assert.Equal(shown[0], shown[1]);
            // Both players' raceSeries are cleared once the series ends.
            Assert.All(new[] { 1, 2 }, id => Assert.Null(host.Server.State.Player(id)["raceSeries"]));
            // the missed goal sets no record and earns no trophy (series 301 has no trophy times); the header's gold rises by the boxes shown
            Assert.Equal(90.5f, (float)records[0]["raceRecord"]);
            Assert.All(records, r => Assert.Equal("NONE", (string)r["raceSeriesTrophyCode"]));
            string bonus = (await owner).Substring((await owner).LastIndexOf("\n    BonusResult\n"));
            // Only the bonusParam values between the last BonusResult and its TapNext are summed.
            gold += Regex.Matches(bonus.Substring(0, bonus.IndexOf("\n      TapNext\n")), "bonusParam \"(\\d+)\"").Sum(m => int.Parse(m.Groups[1].Value));
            // The last goldLabel shown, with its commas removed ("5,500" → 5500), must equal the
            // starting gold plus those bonuses.
            Assert.Equal("goldLabel \"" + gold + "\"", (await owner).Split('\n').Last(l => l.Contains("goldLabel")).Trim().Replace(",", ""));
        }

        /// <summary>The multi result screen's ranks as last shown.</summary>
        static string MultiResult(string output)
        {
            int at = output.LastIndexOf("\n    MultiResult\n");
            // A Pause node must follow the MultiResult node; otherwise IndexOf gives -1, the
            // length is negative and Substring throws.
            return output.Substring(at, output.IndexOf("\n    Pause\n", at) - at);
        }

        [Fact]
        public async Task GlobalMatchingPairsTwoWaitingPlayers()
        {
            using var host = new ExampleHost();
            int code = host.Server.State.NextMatchCode;
            // the race is run to Home: the winner's first win starts its win streak (global play is not among friends)
            string[] match = ToPlay("GlobalMultiPlayBtn").Concat(Entry).Concat(new[] { "until Race", "until UI/RaceStart/selectOkButtonObject",
                "click UI/RaceStart/selectOkButtonObject", "wait 20", "until UI/MultiResult/TapNext" }).Concat(ToHome).ToArray();
            var first = host.Start(1, match.Concat(LevelUp).ToArray());
            WaitForOwnerInRoom(host, code);
            string second = await host.Start(2, match);
            Assert.Contains("scene RaceGlobalMatching", await first);
            Assert.Contains("scene Race\n", await first);
            Assert.Contains("scene Race\n", second);
            // The first to wait, player 1, is listed first in the fixed entry order.
            Assert.Equal(new[] { 1, 2 }, Sent(host, code, 2, "RACE_ENTRY_FIX")["orderPlayerIds"].Select(id => (int)id));
            Assert.Equal(Sent(host, code, 1, "GET_READY").ToString(), Sent(host, code, 2, "GET_READY").ToString());
            Assert.All(new[] { await first, second }, output => Assert.Matches("(?s)^(?!.*Exception).*scene Loading\n.*scene Home\n", output));
            // A missing multiWinCount counts as 0, so exactly one of the two players has its first
            // win.
            Assert.Equal(1, new[] { 1, 2 }.Sum(id => (int?)host.Server.State.Player(id)["multiWinCount"] ?? 0));
        }

        [Fact]
        public async Task APartyCodeWhoseRoomIsNotOpenShowsTheNotOpenDialog()
        {
            using var host = new ExampleHost();
            int code = host.Server.State.NextMatchCode;
            // The owner shows the code but never presses NextBtn, so the room exists but is not
            // open.
            await host.Start(1, Publish().ToArray());
            string guest = await host.Start(2, Join("PartyPlayBtn", code).Concat(new[] { "until infoDialog/OKBtn", "screen", "click infoDialog/OKBtn", "wait 5" }).ToArray());
            Assert.Contains("titleLabel \"Race_Party_NotOpen_Title\"", guest);
            Assert.Contains("scene RaceTeamSelect", guest.Substring(guest.IndexOf("Race_Party_NotOpen_Title")));
        }

        [Fact]
        public async Task APlayerWhoLeavesTheRoomIsShownAsGoneToTheOther()
        {
            using var host = new ExampleHost();
            int code = host.Server.State.NextMatchCode;
            // The owner waits for the guest's row to appear and then to disappear.
            var owner = host.Start(1, Hold("FriendMultiPlayBtn").Concat(new[] { "until Players/1/background", "until Players/1/background gone", "screen" }).ToArray());
            WaitForOwnerInRoom(host, code);
            string guest = await host.Start(2, Join("FriendMultiPlayBtn", code).Concat(new[] { "until Players/1/background", "click CancelBtn", "wait 5" }).ToArray());
            // Only the last friend matching print counts, the one taken after the guest left.
            string shown = (await owner).Substring((await owner).LastIndexOf("\nRaceFriendMatching"));
            Assert.Contains("playerNameLabel \"ダッシュ太郎\"", shown);
            Assert.DoesNotContain("モンスター花子", shown);
            Assert.Contains("scene RaceTeamSelect", guest);
            Assert.Equal(2, (int)Sent(host, code, 1, "PLAYER_LEAVE")["leavePlayerId"]);
        }
    }
}
