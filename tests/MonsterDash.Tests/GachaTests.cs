/*
 * Plays the gacha from Home as player 1, then checks both the printed screens and the server's
 * record of crystals, gacha points and monster box. Play adds the route to the gacha top. Confirm
 * is the wait, confirm, wait sequence that follows a draw button. Player reads player 1's JSON, so
 * a test can change it before playing or check it afterwards.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The gacha, reached by the footer's Gacha button: top, confirm, draw production and its result.</summary>
    public class GachaTests
    {
        /// <summary>
        /// Used with Prepend, so each draw's script is the button, a wait, the type B confirm and
        /// another wait.
        /// </summary>
        static readonly string[] Confirm = { "wait 3", "click confirmDialogTypeB/RightBtn", "wait 3" };

        /// <summary>Player 1 (10 crystals, 400 gacha points, 4 monsters in a box of 30) goes from Home to the gacha and plays on.</summary>
        static string Play(ExampleHost host, params string[] commands)
        {
            return host.PlayRegistered(1, ExampleHost.ToHome.Concat(new[] { "click Footer/Gacha", "wait 3" }).Concat(commands).ToArray());
        }

        static JObject Player(ExampleHost host) { return host.Server.State.Player(1); }

        [Fact]
        public void TopShowsTheGachasInSchedule()
        {
            using var host = new ExampleHost();
            string output = Play(host, "screen");
            Assert.Contains("gachaNameLabel \"プレミアガチャ\"", output);
            Assert.Contains("gachaNameLabel \"ノーマルガチャ\"", output);
            Assert.Contains("gachaPointLabel \"400\"", output);
        }

        [Fact]
        public void DrawOnceTakesTheCrystalsAndShowsTheMonsterThenGoesBackToTheTop()
        {
            using var host = new ExampleHost();
            // One premium draw takes crystals from 10 to 5 and monsters from 4 to 5; swiping
            // starts the production, the result shows one icon, and tapping returns to a second
            // GachaTop.
            string output = Play(host, Confirm.Prepend("click PremiumSingleGachaBtn")
                .Concat(new[] { "swipe swaipeObject", "wait 3", "screen", "click resultTapObject", "wait 3" }).ToArray());
            Assert.Equal(5, (int)Player(host)["crystalEntity"]["freeCrystal"]);
            Assert.Equal(5, Player(host)["playerMonsterPacketList"].Count());
            Assert.Single(Regex.Matches(output, @"Icon\(Clone\)"));
            Assert.Equal(2, Regex.Matches(output, "scene GachaTop").Count);
        }

        [Fact]
        public void DrawTenTakesTheCrystalsAndShowsTheTenMonstersAndTwelveDrawsOfPointsDrawTen()
        {
            using var host = new ExampleHost();
            // Raised so that a premium ten draw (52 - 50 = 2 crystals left) and a normal ten draw
            // paid with points (2400 - 2000 = 400 left) both succeed, giving 4 + 10 + 10 = 24
            // monsters.
            Player(host)["crystalEntity"]["freeCrystal"] = 52;
            Player(host)["playerStatusPacket"]["gachaPoint"] = 2400;
            string output = Play(host, Confirm.Prepend("click PremiumMultiGachaBtn")
                .Concat(new[] { "swipe swaipeObject", "wait 3", "screen" })
                .Concat(Enumerable.Repeat(new[] { "click resultTapObject", "wait 2" }, 3).SelectMany(c => c))
                .Concat(Confirm.Prepend("click NormalMultiGachaBtn")).ToArray());
            Assert.Equal(2, (int)Player(host)["crystalEntity"]["freeCrystal"]);
            Assert.Equal(400, (int)Player(host)["playerStatusPacket"]["gachaPoint"]); // the "10回ガチャ" shown is the ten drawn
            var box = Player(host)["playerMonsterPacketList"];
            Assert.Equal(24, box.Count());
            // Every drawn monster, after the four owned at the start, must have an id from 1 to 6.
            Assert.All(box.Skip(4), m => Assert.Contains((int)m["monsterId"], new[] { 1, 2, 3, 4, 5, 6 }));
            Assert.DoesNotContain("Exception", output);
            // Only the premium draw's result is dumped, so ten icons are expected.
            Assert.Equal(10, Regex.Matches(output, @"Icon\(Clone\)").Count);
            Assert.Equal(2, Regex.Matches(output, "scene GachaTop").Count);
        }

        [Fact]
        public void WithoutEnoughCrystalsThePlayerIsSentToTheShopAndNothingIsDrawn()
        {
            using var host = new ExampleHost();
            // With 10 crystals the premium ten draw can't be paid, so confirming leads to
            // ShopBuyBillingItem; no draw scene opens, and crystals and box stay as they were.
            string output = Play(host, Confirm.Prepend("click PremiumMultiGachaBtn").ToArray());
            Assert.Contains("scene ShopBuyBillingItem", output);
            Assert.DoesNotContain("scene GachaRun", output);
            Assert.Equal(10, (int)Player(host)["crystalEntity"]["freeCrystal"]);
            Assert.Equal(4, Player(host)["playerMonsterPacketList"].Count());
        }

        [Fact]
        public void AFullBoxOpensTheOverflowDialog()
        {
            using var host = new ExampleHost();
            // A box size equal to the 4 owned monsters makes the box full, so the extension button
            // shows the overflow dialog and leads on to ShopTop.
            Player(host)["playerStatusPacket"]["monsterBoxSize"] = 4;
            string output = Play(host, "screen", "click ExtensionMonsterBoxBtn", "wait 3");
            Assert.Contains("monsterBoxOverflowDialog", output);
            Assert.Contains("scene ShopTop", output);
        }
    }
}
