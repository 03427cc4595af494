/*
 * Plays Home's own screens as a registered player and compares the printed screen dumps with the
 * server's player record. Play reaches Home, runs the commands and always ends with a screen dump,
 * so each output ends in the final state. Several tests split the output on a scene name printed
 * on its own line, which isolates one visit to that scene. Mail looks up one of player 1's mails
 * by mluid in the server state after the run, so status changes the program sent can be checked.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using StandIn;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>Home's own screens, played from the start: mail box, missions, time attack, battle record.</summary>
    public class HomeScreensTests
    {
        static string Play(ExampleHost host, params string[] commands)
        {
            // The appended "screen" means callers need no closing dump of their own; some add one
            // mid-script to also keep an earlier state.
            return host.PlayRegistered(1, ExampleHost.ToHome.Concat(commands).Append("screen").ToArray());
        }

        static JObject Mail(ExampleHost host, int mluid)
        {
            // First throws when no mail has the mluid, so a missing mail fails the test instead of
            // giving null.
            return (JObject)host.Server.State.Player(1)["mailPacketList"].First(m => (int)m["mluid"] == mluid);
        }

        [Fact]
        public void ReadingAMailReceivesItsPresent()
        {
            using var host = new ExampleHost();
            // Opening mail 1 shows its detail and receives its present: the mail becomes READ and
            // player 1 ends with 15 free crystals.
            string output = Play(host, "click MailBoxBtn", "wait 3", "click MailItemBtn", "wait 4");
            Assert.Contains("mailDetailLabel \"クリスタルをどうぞ\"", output);
            Assert.Contains("billingItemLabel \"15\"", output);
            Assert.Equal("READ", (string)Mail(host, 1)["mailStatusCode"]);
            Assert.Equal(15, (int)host.Server.State.Player(1)["crystalEntity"]["freeCrystal"]);
        }

        [Fact]
        public void BulkReceiptAndBulkDeleteTakeEveryMail()
        {
            using var host = new ExampleHost();
            // Bulk receipt and then bulk delete, each confirmed with the type B dialog's right
            // button, empty the box to 0 of 50. They also raise gold to 5,500, add a monster with
            // id 5, and set mails 1, 2, 4 and 5 to DELETE.
            string output = Play(host, "click MailBoxBtn", "wait 3", "click BulkReceiptBtn", "wait 2", "click confirmDialogTypeB/RightBtn",
                "wait 5", "click BulkDeleteBtn", "wait 2", "click confirmDialogTypeB/RightBtn", "wait 5");
            var player = host.Server.State.Player(1);
            Assert.Contains("mailCountValueLabel \"0/50\"", output);
            Assert.Contains("goldLabel \"5,500\"", output);
            Assert.Contains(player["playerMonsterPacketList"], m => (int)m["monsterId"] == 5);
            Assert.All(new[] { 1, 2, 4, 5 }, id => Assert.Equal("DELETE", (string)Mail(host, id)["mailStatusCode"]));
        }

        [Fact]
        public void TheDetailDeletesItsMail()
        {
            using var host = new ExampleHost();
            // Deleting from the detail removes only mail 1, so the box shows 3 of 50.
            string output = Play(host, "click MailBoxBtn", "wait 3", "click MailItemBtn", "wait 4", "click MailBoxDetail/RightBtn", "wait 4");
            Assert.Contains("mailCountValueLabel \"3/50\"", output);
            Assert.Equal("DELETE", (string)Mail(host, 1)["mailStatusCode"]);
        }

        [Fact]
        public void MissionsOfEveryKindAreListed()
        {
            using var host = new ExampleHost();
            // Only the text after the last MissionTop line is searched, so all four titles must
            // come from the mission list as it was last printed.
            string list = Play(host, "click MissionBtn", "wait 3").Split("\nMissionTop\n").Last();
            foreach (string mission in new[] { "はじめてのクリア", "草原の金トロフィー", "今日のレース", "今週の勝利" })
                Assert.Contains("missionTitleLabel \"" + mission + "\"", list);
        }

        [Fact]
        public void AnAchievedMissionPaysItsReward()
        {
            using var host = new ExampleHost();
            // With the middle dump and the final one there are two MissionTop sections: the first
            // switch lists the received "はじめてのクリア" without "レベル10", and switching back shows the
            // reverse.
            string output = Play(host, "click MissionBtn", "wait 3", "click MissionItemBtn", "wait 3", "click ReceiveRewardBtn", "wait 5",
                "click SwitchReceiveKindBtn", "wait 3", "screen", "click SwitchReceiveKindBtn", "wait 3");
            Assert.Contains("billingItemLabel \"11\"", output);
            Assert.Equal(11, (int)host.Server.State.Player(1)["crystalEntity"]["freeCrystal"]);
            Assert.Equal("RECIEVED", (string)host.Server.State.Player(1)["playerMissionPacketList"][0]["missionStatusCode"]);
            string[] lists = output.Split("\nMissionTop\n");
            Assert.Contains("missionTitleLabel \"はじめてのクリア\"", lists[1]);
            Assert.DoesNotContain("missionTitleLabel \"レベル10\"", lists[1]);
            Assert.DoesNotContain("missionTitleLabel \"はじめてのクリア\"", lists[2]);
            Assert.Contains("missionTitleLabel \"レベル10\"", lists[2]);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void AMissionNotAchievedHasNoReceiveButton()
        {
            using var host = new ExampleHost();
            // With the first mission already received, the detail opens "レベル10", whose receive
            // button is inactive; the click is reported as missing and the mission stays NONE.
            host.Server.State.Player(1)["playerMissionPacketList"][0]["missionStatusCode"] = "RECIEVED";
            string output = Play(host, "click MissionBtn", "wait 3", "click MissionItemBtn", "wait 3", "click ReceiveRewardBtn");
            Assert.Contains("missionTitleLabel \"レベル10\"", output);
            Assert.Contains("no active object ReceiveRewardBtn", output);
            Assert.Equal("NONE", (string)host.Server.State.Player(1)["playerMissionPacketList"][1]["missionStatusCode"]);
        }

        [Fact]
        public void TheRankingComesByPagesAndShowsARankersTeam()
        {
            using var host = new ExampleHost();
            // Adds 260 records with times from 60 s rising by 0.5 s, enough for several pages;
            // runner 200 has 60 + 200 × 0.5 = 160 s, shown as 02:40:00.
            var records = (JArray)host.Server.State.TimeAttacks[0]["records"];
            for (int i = 0; i < 260; i++)
                records.Add(new JObject { ["playerId"] = 5000 + i, ["playerName"] = "ランナー" + i, ["raceSeriesRecord"] = 60 + i * 0.5, ["team"] = new JArray(1, 2, 3) });
            string output = Play(host, "click EventBtn", "wait 3", "click TimeAttackBtn", "wait 2", "click TimeAttackTopRankingBtn", "wait 5",
                "click RankingItemBtn", "wait 2", "screen", "click RecordDialog/OKBtn", "click TimeAttackRankingJumpBtn", "wait 2", "click JumpDialog/200", "wait 5");
            // scenes[1] is what follows the first TimeAttackRanking line and scenes[2] what
            // follows the second, and runner 200 must show up in both.
            string[] scenes = output.Split("\nTimeAttackRanking\n");
            string ranking = scenes[1];
            // No row of the loaded list may have an empty rank label, so the first page arrives
            // fully filled.
            Assert.DoesNotContain("rankLabel \"\"", ranking.Split("  RankingList\n")[1]);
            Assert.Contains("playerNameLabel \"ランナー200\"\n      recordLabel \"02:40:00\"", ranking);
            Assert.Contains("playerNameLabel \"ランナー200\"\n      recordLabel \"02:40:00\"", scenes[2]);
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("timeAttackTitleLabel \"草原タイムアタック\"", ranking);
            // The own row shows rank 18, and the tapped ranker's record dialog shows its team with
            // the members, detail and leader skill.
            Assert.Contains("rankLabel \"18\"\n", ranking);
            Assert.Contains("playerNameLabel \"ダッシュ太郎\"", ranking);
            Assert.Contains("playerNameLabel \"そよかぜ4\"", ranking);
            Assert.Contains("detailLabel \"はやて1\"", ranking);
            Assert.Contains("leaderSkillTitleLabel \"チームスピードアップ\"", ranking);
        }

        [Fact]
        public void TheJumpToOnesRankLoadsAFullerPage()
        {
            using var host = new ExampleHost();
            // Jumping to one's own rank loads a page that includes the player's neighbours, again
            // with no empty rank labels.
            string ranking = Play(host, "click EventBtn", "wait 3", "click TimeAttackBtn", "wait 2", "click TimeAttackTopRankingBtn", "wait 5",
                "click TimeAttackRankingJumpBtn", "wait 2", "click JumpDialog/MyRank", "wait 5").Split("\nTimeAttackRanking\n").Last();
            Assert.Contains("playerNameLabel \"あらし4\"", ranking);
            Assert.DoesNotContain("rankLabel \"\"", ranking.Split("  RankingList\n")[1]);
            // a player with no record: no own row, and MyRank does nothing
            string unranked = host.PlayRegistered(2, ExampleHost.ToHome.Concat(new[] { "click EventBtn", "wait 3", "click TimeAttackBtn", "wait 2",
                "click TimeAttackTopRankingBtn", "wait 5", "click TimeAttackRankingJumpBtn", "wait 2", "click JumpDialog/MyRank", "wait 5", "screen" }).ToArray());
            // Player 2 has no time attack record, so the ranking scene is entered once, no
            // MyRanking block appears, and the jump dialog is still open in the final dump.
            Assert.Single(unranked.Split('\n'), l => l == "scene TimeAttackRanking");
            Assert.DoesNotContain("\n    MyRanking\n", unranked);
            Assert.Contains("  JumpDialog", unranked.Substring(unranked.LastIndexOf("> screen")));
        }

        [Fact]
        public void TheRankRewardsAreShown()
        {
            using var host = new ExampleHost();
            string rewards = Play(host, "click EventBtn", "wait 3", "click TimeAttackBtn", "wait 2", "click TimeAttackTopRewardBtn", "wait 5")
                .Split("\nTimeAttackReward\n").Last();
            // The reward list shows a max-level entry along with counts for an item, gold and
            // medals.
            Assert.Contains("levelLabel \"Lv.[ffff00]MAX[-]\"", rewards);
            Assert.Contains("x 10\"", rewards);
            Assert.Contains("_Gold x 3000\"", rewards);
            Assert.Contains("_Medal x 5\"", rewards);
        }

        [Fact]
        public void TheBattleRecordShowsOnesOwn()
        {
            using var host = new ExampleHost();
            // Once the first mission has been received, the mission detail's ChallengeBtn leads to
            // the battle record.
            host.Server.State.Player(1)["playerMissionPacketList"][0]["missionStatusCode"] = "RECIEVED";
            string record = Play(host, "click MissionBtn", "wait 3", "click MissionItemBtn", "wait 3", "click ChallengeBtn", "wait 5")
                .Split("\nRecord\n").Last();
            // Player 1's record shows level, honor, rank and total experience, a collection of 4
            // of 6, and exactly two past-rank entries.
            Assert.Contains("levelValueLabel \"5\"", record);
            Assert.Contains("honorValueLabel \"120pt\"", record);
            Assert.Contains("rankValueLabel \"ランク15\"", record);
            Assert.Contains("allExperienceValueLabel \"450\"", record);
            Assert.Contains("collectValueLabel \"4/6\"", record);
            Assert.Equal(2, record.Split("PastRank(Clone)").Length - 1);
            // player 3 has neither exp nor honor points, nor most used monsters: from the Other menu
            string third = host.PlayRegistered(3, ExampleHost.ToHome.Concat(new[] { "click Footer/Other", "wait 2", "click OtherUserInfo",
                "wait 1", "click OtherRecord", "wait 5", "screen" }).ToArray());
            // Player 3 reaches the record through the Other menu and shows 0pt honor without any
            // exception, even with no experience, honor or most-used monsters.
            Assert.DoesNotContain("Exception", third);
            Assert.Contains("levelValueLabel \"3\"", third.Split("\nRecord\n").Last());
            Assert.Contains("honorValueLabel \"0pt\"", third.Split("\nRecord\n").Last());
        }
    }
}
