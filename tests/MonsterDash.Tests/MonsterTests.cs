/*
 * Drives the monster menus through scripted ExampleHost plays and checks the dumped screens, the
 * PlayerPrefs file and the server's player state afterwards. Host seeds player 1 with four extra
 * box monsters and appends one entry to a master list, so every test starts from the same box.
 * FromMonsterTop prefixes the route from Home to the monster top. Screen cuts one dump out of the
 * whole output, and Monster finds a server-side monster by muid, giving null once it has been sold
 * or used up.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The monster screens, played from Home's Monster button by player 1 (5000 gold, two evolution goods).</summary>
    public class MonsterTests
    {
        /// <summary>
        /// A host whose player 1 also has 105 (water), 106, 107 (fire, of 104's evolution line) and 108 out of the teams, 104 at
        /// its last level (105 is シズク, of two passive skills); 104's evolution also takes a monster like 107.
        /// </summary>
        static ExampleHost Host()
        {
            // Each test builds its own host and disposes it with using, so edits made here never
            // leak into another test.
            var host = new ExampleHost();
            // The cast to JArray gives Add and Last; the entries are appended to the list held by
            // the server state before any play starts.
            var monsters = (JArray)host.Server.State.Player(1)["playerMonsterPacketList"];
            // Each pair is a muid and a monsterId; for example {107, 2} becomes slot 7, muid 107,
            // monster 2.
            foreach (int[] m in new[] { new[] { 105, 4 }, new[] { 106, 6 }, new[] { 107, 2 }, new[] { 108, 5 } })
            {
                // The parsed template carries the fields shared by all four, and the three lines
                // below fill in the ones that differ.
                monsters.Add(JObject.Parse("{ 'monsterBoxLicenseCode': 'NORMAL', 'monsterStatusCode': 'SET', 'exp': 0, 'level': 1,"
                    + " 'actionSkillLevel': 1, 'dash': 2, 'dashLevel': 1 }"));
                // The slot is the muid less 100, so 105 lands in slot 5 and 108 in slot 8.
                monsters.Last["slotId"] = m[0] - 100;
                monsters.Last["muid"] = m[0];
                monsters.Last["monsterId"] = m[1];
            }
            // Index 3 counts over the whole list, seeded entries first, not over the four just
            // added; level 5 and exp 1000 are what the evolution test starts from.
            monsters[3]["level"] = 5;
            monsters[3]["exp"] = 1000;
            // A further requirement is appended deep in the master data; the evolution test then
            // expects 107 to be gone, so evolving consumes it.
            var master = host.Server.State.Master;
            ((JArray)master["m0"][1]["l4"][0]["l0"]).Add(JObject.Parse("{ 'p0': 'MONSTER', 'p1': 2, 'p2': 1 }"));
            return host;
        }

        /// <summary>
        /// Each name completes a button path "sortDialog/&lt;name&gt;Btn"; the box test expects one
        /// MonsterBox scene per sort plus the first opening, so adding a name raises that count.
        /// </summary>
        static readonly string[] Sorts = { "Rarity", "Speed", "Stamina", "LeaderSkill", "ActionSkill", "MuId", "DashValue", "Attribute", "Property" };

        static string[] FromMonsterTop(params string[] commands)
        {
            // The footer click and a three-step wait run before the caller's commands, so these
            // always start on the monster top.
            return ExampleHost.ToHome.Concat(new[] { "click Footer/Monster", "wait 3" }).Concat(commands).ToArray();
        }

        /// <summary>What the n-th <c>screen</c> printed.</summary>
        static string Screen(string output, int n)
        {
            // Splitting on the screen command leaves the text before the first dump at index 0, so
            // n = 1 is the first dump; the second split stops at the next echoed command.
            return output.Split("> screen\n")[n].Split("\n> ")[0];
        }

        static JObject Monster(ExampleHost host, long muid)
        {
            // FirstOrDefault yields null when no entry has that muid, and the cast keeps null,
            // which lets Assert.Null check consumed materials.
            return (JObject)host.Server.State.Player(1)["playerMonsterPacketList"].FirstOrDefault(m => (long)m["muid"] == muid);
        }

        [Fact]
        public void BoxSortsByEachKindOpensADetailAndLocks()
        {
            using var host = Host();
            // Opens the box, applies every sort in turn, dumps the list left by the last sort,
            // then opens the first icon, dumps its detail, locks it and goes back.
            string output = host.PlayRegistered(1, FromMonsterTop(new[] { "click 05_Box", "wait 3" }
                .Concat(Sorts.SelectMany(s => new[] { "click SortBtn", "wait 1", "click sortDialog/" + s + "Btn", "click sortDialog/OKBtn", "wait 3" }))
                .Concat(new[] { "screen", "click Grid/1/Icon", "wait 2", "screen", "click cameraObj/LockBtn", "click cameraObj/BackSceneBtn", "wait 2" })
                .ToArray()));
            // The split count less one is the number of MonsterBox scene lines: 1 + 9 = 10 with
            // the current sorts.
            Assert.Equal(1 + Sorts.Length, output.Split("scene MonsterBox").Length - 1);
            Assert.DoesNotContain("Exception", output);
            // sorted by passive skill, the monster of two skills is listed once, under its first
            Assert.Contains("monsterCountLabel \"8/30\"", Screen(output, 1));
            Assert.Contains("SkillBar \"スタミナ回復\"", Screen(output, 1));
            Assert.DoesNotContain("SkillBar \"スピードアップ\"", Screen(output, 1));
            // The second dump is the detail of Grid 1's icon, opened after the last sort.
            Assert.Contains("monsterNameLabel \"フレイムドラゴン\"", Screen(output, 2));
            // PlayerPrefs.json stores each key, a type tag and the value tab-separated; the lock
            // wrote muid 101, the monster first in the last sort.
            Assert.Contains("LockMonsterMuIdList\ts\t101", File.ReadAllText(Path.Combine(host.Data, "PlayerPrefs.json")));
        }

        [Fact]
        public void HomeHoldLeadsToTeamsWhereASlotTakesAMonsterAndTheLeaderSwaps()
        {
            using var host = Host();
            // Holding Team/1 on Home opens team editing; slot 3 gets Grid 5, slot 0 gets Grid 2,
            // then team 2 is edited and renamed.
            string output = host.PlayRegistered(1, ExampleHost.ToHome.Concat(new[] {
                "hold Team/1", "wait 3", "click Team(Clone)/3", "wait 3", "click Grid/5/Icon", "wait 2", "click Dialog/OKBtn", "wait 5",
                "click Team(Clone)/0", "wait 3", "click Grid/2/Icon 2", "wait 2", "click Dialog/OKBtn", "wait 5", "swipe Teams", "wait 2",
                // team edit opens again on team 2, renames it, and a swipe back shows team 1
                "click Team(Clone)/1 2", "wait 3", "click Grid/4/Icon", "wait 2", "click Dialog/OKBtn", "wait 5", "click TeamEditNameChange", "wait 2",
                "type inputDialog/Input Second", "click inputDialog/OKBtn", "wait 4", "swipe Teams 200 0", "wait 2", "screen" }).ToArray());
            var team = host.Server.State.Player(1)["teamPacketList"][0]["playerMonsterMuidList"].Select(m => (long)m);
            // Slot 0 is the leader: the chosen 103 takes it and 101 ends in slot 2, while slot 3
            // holds 105.
            Assert.Equal(new long[] { 103, 102, 101, 105 }, team);
            // The rename was done on the second team, index 1.
            Assert.Equal("Second", (string)host.Server.State.Player(1)["teamPacketList"][1]["monsterTeamName"]);
            // After swiping back, the first dump shows team 1 under its unchanged name.
            Assert.Contains("teamNameLabel \"チーム1\"", Screen(output, 1));
            Assert.DoesNotContain("releaseBtnObj", Screen(output, 1)); // a slot's icon shows no release button
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void TeamRenameRefusesAnEmptyNameAndCutsALongOne()
        {
            using var host = Host();
            // The first type command sends no text, so the name is empty; the second sends sixteen
            // letters.
            string output = host.PlayRegistered(1, FromMonsterTop("click 01_TeamEdit", "wait 3",
                "click TeamEditNameChange", "wait 2", "type inputDialog/Input", "click inputDialog/OKBtn", "wait 4", "screen",
                "click errDialog/OKBtn", "wait 2", "click TeamEditNameChange", "wait 2", "type inputDialog/Input ABCDEFGHIJKLMNOP",
                "click inputDialog/OKBtn", "wait 4"));
            // The refusal dialog is up when the first dump is taken.
            Assert.Contains("チーム名は1～12文字で入力してください", Screen(output, 1));
            // Sixteen letters are cut to the first twelve, the upper bound the dialog states.
            Assert.Equal("ABCDEFGHIJKL", (string)host.Server.State.Player(1)["teamPacketList"][0]["monsterTeamName"]);
        }

        [Fact]
        public void FusionOfTwoMaterialsLevelsTheBaseUpAndUsesThem()
        {
            using var host = Host();
            // Grid 1 becomes the base; Grid 3 and Grid 5 are chosen as the two materials.
            string output = host.PlayRegistered(1, FromMonsterTop("click 02_Fusion", "wait 3", "click Grid/1/Icon", "wait 3",
                "click Materials/0/Touch", "wait 3", "click Grid/3/Icon", "click Grid/5/Icon", "click FusionArea/OKBtn", "wait 3",
                "click MainRoot/OKBtn", "wait 2", "click ConfirmDialog/OKBtn", "wait 6"));
            Assert.Contains("scene MonsterFusionResult", output);
            // 101 (fire, exp 120): a fire material gives 100 x 1.5, a water one 100
            Assert.Equal(370, (int)Monster(host, 101)["exp"]);
            // The sum behind 370 is 120 + 150 + 100, the two material shares added to the base's
            // exp.
            Assert.Equal(3, (int)Monster(host, 101)["level"]);
            // Both materials, 105 and 107, are removed from the server's list.
            Assert.Null(Monster(host, 105));
            Assert.Null(Monster(host, 107));
            // Gold falls from 5000 to 4800, so this fusion cost 200.
            Assert.Equal(4800, (int)host.Server.State.Player(1)["playerStatusPacket"]["gold"]);
        }

        [Fact]
        public void EvolutionTurnsTheBaseIntoItsNextFormWithItsMaterials()
        {
            using var host = Host();
            // Raising the skill level first lets the reset to 1 show that the next form takes its
            // own skill level.
            Monster(host, 104)["actionSkillLevel"] = 2;
            string output = host.PlayRegistered(1, FromMonsterTop("click 03_Evolution", "wait 3", "click Grid/1/Icon", "wait 3",
                "click MainRoot/OKBtn", "wait 2", "click ConfirmDialog/OKBtn", "wait 8", "screen"));
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("monsterNameLabel \"フレイムドラゴン\"", Screen(output, 1));
            Assert.Contains("currentLevelLabel \"1\"", Screen(output, 1));
            // the next form starts at level 1, keeps its dash and takes its own action skill at level 1
            Assert.Equal(new[] { 1, 1, 0, 3, 1 }, new[] { "monsterId", "level", "exp", "dash", "actionSkillLevel" }.Select(k => (int)Monster(host, 104)[k]));
            // ヒノコ, evolved and used, stays captured
            Assert.Contains("monsterCountLabel \"6/6\"", host.PlayRegistered(1, FromMonsterTop("click 07_Beastiary", "wait 3", "screen")));
            // 107 is consumed by the requirement appended to the master in Host.
            Assert.Null(Monster(host, 107));
            Assert.Empty(host.Server.State.Player(1)["evolutionGoodsPacketList"]);
            // Gold falls from 5000 to 4500, and the evolution goods list is emptied.
            Assert.Equal(4500, (int)host.Server.State.Player(1)["playerStatusPacket"]["gold"]);
        }

        [Fact]
        public void EvolutionGoodsShowTheirCount()
        {
            using var host = Host();
            string output = host.PlayRegistered(1, FromMonsterTop("click 06_EvolutionGoods", "wait 3", "screen"));
            // The Orb entry dumps two labels, the second holding the count of 2.
            Assert.Contains("  Orb\n    0 \"0\"\n    1 \"2\"", Screen(output, 1));
        }

        [Fact]
        public void SaleOfSeveralMonstersPaysTheirPrice()
        {
            using var host = Host();
            // a monster not placed in the box does not count in it
            ((JArray)host.Server.State.Player(1)["playerMonsterPacketList"]).Add(JObject.Parse("{ 'slotId': 9, 'monsterBoxLicenseCode': 'NORMAL',"
                + " 'monsterStatusCode': 'EMPTY', 'muid': 109, 'monsterId': 6, 'exp': 0, 'level': 1, 'actionSkillLevel': 1, 'dash': 0, 'dashLevel': 1 }"));
            // Sells Grid 3 and Grid 5 together and confirms in one dialog.
            string output = host.PlayRegistered(1, FromMonsterTop("click 04_Sale", "wait 3", "click Grid/3/Icon", "click Grid/5/Icon",
                "click SaleArea/OKBtn", "wait 2", "click Dialog/OKBtn", "wait 5", "screen"));
            // Gold rises from 5000 to 5200, the price of the two sold.
            Assert.Equal(5200, (int)host.Server.State.Player(1)["playerStatusPacket"]["gold"]);
            // Nine entries, eight in the box plus 109, less the two sold, leave 7.
            Assert.Equal(7, host.Server.State.Player(1)["playerMonsterPacketList"].Count());
            // the footer counts the box as the header does
            Assert.Contains("monsterCountLabel \"6/30\"", Screen(output, 1));
            // 109's EMPTY status keeps it out of both counts, which read 6 and not 7.
            Assert.Contains("possessionValueLabel \"6/30\"", Screen(output, 1));
        }

        [Fact]
        public void BeastiaryListsTheMonstersAndShowsOne()
        {
            using var host = Host();
            // Holding the first icon opens its detail, dumped as the second screen.
            string output = host.PlayRegistered(1, FromMonsterTop("click 07_Beastiary", "wait 3", "screen", "hold Grid/1/Icon", "wait 2", "screen"));
            Assert.Contains("monsterCountLabel \"6/6\"", Screen(output, 1));
            Assert.Contains("monsterNameLabel \"フレイムドラゴン\"", Screen(output, 2));
            Assert.DoesNotContain("useObj", Screen(output, 1)); // an icon carries no marks
        }
    }
}
