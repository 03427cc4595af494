/*
 * Runs the client into the shop from Home and checks what each purchase or exchange leaves in the
 * server's stored player state and on screen. InShop puts the way to Home and the footer's Shop
 * button before every command list, while Status and Crystals read the stored player packets
 * directly, so assertions see the server's result rather than only the client's display. The two
 * minor purchase tests share MinorBuys and differ in the monthly amount already recorded in the
 * client's PlayerPrefs file, which decides whether the first purchase gets as far as the sales
 * screen.
 */
using System;
using System.IO;
using System.Linq;
using Gallerex.GALLANO;
using Newtonsoft.Json.Linq;
using StandIn;
using Xunit;

namespace MonsterDash.Tests
{
    /// <summary>The shop, reached by the footer's Shop button: ShopTop, medal and item exchange, the crystal purchase.</summary>
    public class ShopTests
    {
        static string[] InShop(params string[] commands)
        {
            return ExampleHost.ToHome.Concat(new[] { "click Footer/Shop", "wait 3" }).Concat(commands).ToArray();
        }

        static JObject Status(ExampleHost host, int playerId) { return (JObject)host.Server.State.Player(playerId)["playerStatusPacket"]; }

        static int Crystals(ExampleHost host, int playerId) { return (int)host.Server.State.Player(playerId)["crystalEntity"]["freeCrystal"]; }

        /// <summary>
        /// Sets stamina to 5, dated now, so the stored 5 is the current value when the shop opens.
        /// </summary>
        static void Tired(ExampleHost host, int playerId)
        {
            Status(host, playerId)["nowStamina"] = 5;
            Status(host, playerId)["lastStaminaDate"] = ServerState.Now;
        }

        [Fact]
        public void ACrystalFillsTheStamina()
        {
            using (var host = new ExampleHost())
            {
                Tired(host, 1);
                string output = host.PlayRegistered(1, InShop("click StaminaRecoverBtn", "wait 3", "click confirmDialogTypeB/RightBtn", "wait 5", "screen"));
                // 10 crystals less the one spent.
                Assert.Equal(9, Crystals(host, 1));
                // The recovery fills stamina to the maximum of 30, shown as 30/30.
                Assert.Equal(30, (int)Status(host, 1)["nowStamina"]);
                Assert.Contains("Menu_Shop_StaminaRecover_CompleteDialogTitle", output);
                Assert.Contains("vitalityLabel \"30/30\"", output);
            }
        }

        [Fact]
        public void ACrystalExtendsTheMonsterBox()
        {
            using (var host = new ExampleHost())
            {
                string output = host.PlayRegistered(1, InShop("click ExtensionMonsterBoxBtn", "wait 3", "click confirmDialogTypeB/RightBtn", "wait 5", "screen"));
                // One crystal spent, as for stamina, raises the box size to 35.
                Assert.Equal(9, Crystals(host, 1));
                Assert.Equal(35, (int)Status(host, 1)["monsterBoxSize"]);
                Assert.Contains("Menu_Shop_ExtensionMonsterBox_CompleteDialogTitle", output);
            }
        }

        [Fact]
        public void APlayerWithoutCrystalsIsSentToBuyThem()
        {
            using (var host = new ExampleHost())
            {
                // Player 3 has no crystals, so confirming the recovery leads from the shortage
                // dialog to the ShopBuyBillingItem scene.
                Tired(host, 3);
                string output = host.PlayRegistered(3, InShop("click StaminaRecoverBtn", "wait 3", "screen", "click confirmDialogTypeB/RightBtn", "wait 5"));
                Assert.Contains("detailLabel \"Menu_Shop_ShortageBillingItemDialogDetail\"", output);
                Assert.Contains("scene ShopBuyBillingItem", output);
                // Nothing was bought, so stamina stays at Tired's 5.
                Assert.Equal(5, (int)Status(host, 3)["nowStamina"]);
            }
        }

        [Fact]
        public void MedalsBuyTheNextStaminaExtension()
        {
            using (var host = new ExampleHost())
            {
                // player 4 has bought no kind yet
                string output = host.PlayRegistered(4, InShop("click ExchangeMedalBtn", "wait 3", "click ExchangeMedalItemBtn", "wait 2",
                    "click confirmDialogTypeB/RightBtn", "wait 8", "screen"));
                Assert.DoesNotContain("Exception", output);
                Assert.Equal(2, (int)Status(host, 4)["medal"]);
                // The exchange raises maximum stamina to 35, and since it was the only level, the
                // all-exchanged dialog follows.
                Assert.Equal(35, (int)Status(host, 4)["maxStamina"]);
                Assert.Contains("medalLabel \"2Common_Unit_Medal\"", output);
                Assert.Contains("Menu_Shop_ExchangeMedal_AllExchangedDialogTitle", output); // the one level is bought
            }
        }

        [Fact]
        public void TheItemShopOfTheDaySellsItsGoods()
        {
            using (var host = new ExampleHost())
            {
                var shops = (JArray)host.Server.State.GameData["itemShopSchedulePacketList"];
                // Today's entry becomes a weekly shop for today's weekday; a deep copy of it then
                // becomes shop 2 for tomorrow, and DeepClone keeps the copy's edits off today's
                // entry.
                var today = shops[0];
                today["schedulePacket"]["scheduleTypeCode"] = "WEEKLY";
                today["schedulePacket"]["dayOfWeekCode"] = ServerState.Now.DayOfWeek.ToString().ToUpperInvariant();
                var tomorrow = today.DeepClone();
                tomorrow["schedulePacket"]["dayOfWeekCode"] = ServerState.Now.AddDays(1).DayOfWeek.ToString().ToUpperInvariant();
                tomorrow["itemShopPacket"]["itemShopId"] = 2;
                // Each of the copy's goods is moved to shop 2 as well; otherwise they keep shop
                // 1's id.
                foreach (var goods in tomorrow["itemShopPacket"]["itemShopGoodsPacketList"]) goods["itemShopId"] = 2;
                shops.Add(tomorrow);
                string output = host.PlayRegistered(1, InShop("click ExchangeItemBtn", "wait 3", "screen",
                    "click 1_1_ExchangeItemItem/ExchangeItemItemBtn", "wait 2", "click confirmDialogTypeB/RightBtn", "wait 8"));
                // Items are named with their shop id first, so only today's shop 1 appears and
                // tomorrow's shop 2 does not.
                Assert.Contains("1_1_ExchangeItemItem", output);
                Assert.DoesNotContain("2_1_ExchangeItemItem", output);
                Assert.Equal(4000, (int)Status(host, 1)["gold"]);
                Assert.Equal(4, (int)host.Server.State.Player(1)["playerItemPacketList"][0]["numItem"]);
            }
        }

        /// <summary>
        /// Opens the crystal purchase, picks an age, takes a screen with the parent dialog, agrees
        /// and presses the first BuyBtn; the last screen shows how the purchase ended.
        /// </summary>
        static readonly string[] MinorBuys = InShop("click BuyBillingItemBtn", "wait 5", "click SelectAgeBtn", "wait 3", "screen",
            "click ConfirmParentPermissionDialog(Clone)/RightBtn", "wait 5", "click BuyBtn", "wait 5", "screen");

        [Fact]
        public void AMinorAsksTheParentsAndThePurchaseEndsUnpaidAndOneOverTheLimitLeftIsRefused()
        {
            using (var host = new ExampleHost())
            {
                // After the first purchase's error dialog, the second product is tried with BuyBtn
                // 2.
                string output = host.PlayRegistered(1, MinorBuys.Concat(new[] { "click errDialog/OKBtn", "wait 3", "click BuyBtn 2", "wait 3", "screen" }).ToArray());
                Assert.Contains("titleLabel \"19歳以下の方へ\"", output); // the age and the amount left of GALLANO's limits
                Assert.Contains("remainAmountLabel \"今月はあと5000円まで買えます。\"", output);
                Assert.Contains("scene ShopSalesItem", output);
                // The expected text is the message ErrorCode gives for the external code 10120107
                // once converted to its internal code.
                Assert.Contains("detailLabel \"" + ErrorCode.GetErrorMessage(ErrorCode.ConvertCodeExToIn(10120107)) + "\"", output);
                Assert.Contains("productID [crystal_60], serial [2], name [], price [6000]", output);
                Assert.Contains("titleLabel \"Menu_Shop_BuyBillingItem_Error_LimitAmountTitle\"", output); // 6000 over the 5000 left
                Assert.DoesNotContain("Exception", output);
                // Player 1's 10 crystals are unchanged and no monthly amount was written, since
                // nothing was paid.
                Assert.Equal(10, Crystals(host, 1));
                Assert.DoesNotContain("MonthlyPurchase", File.ReadAllText(Path.Combine(host.Data, "PlayerPrefs.json")));
            }
        }

        [Fact]
        public void AMinorWhoSpentTheMonthsLimitIsRefused()
        {
            using (var host = new ExampleHost())
            {
                host.Server.State.Player(1)["lastAccessDate"] = ServerState.Now;
                // The prefs file is written by hand in its tab-separated key, type and value
                // lines, recording 5000 already spent this month, which leaves none of the 5000
                // the first test shows as available; Play then starts on that device directly.
                File.WriteAllText(Path.Combine(host.Data, "PlayerPrefs.json"), "PlayerId\ts\t000000001\n"
                    + "Gallerex.GALLANO.MonthlyPurchase.19.000000001." + DateTime.Now.ToString("yyyyMM") + "\ti\t5000\n");
                string output = host.Play("device-0001", MinorBuys.Append("click infoDialog/OKBtn").Append("wait 5").ToArray());
                Assert.Contains("Menu_Shop_BuyBillingItem_Error_LimitAmountTitle", output);
                Assert.DoesNotContain("scene ShopSalesItem", output);
                // Split yields one more piece than there are matches, so this counts two ShopTop
                // scenes: the shop's entry and the return after the refusal.
                Assert.Equal(2, output.Split("scene ShopTop").Length - 1); // the refusal leaves for ShopTop
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
