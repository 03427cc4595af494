/*
 * Exercises the GALLANO SDK's version check, bank, purchases and error-code mapping inside the
 * engine against a local GameServer, without the example program. The constructor clears the SDK's
 * static event handlers, points the SDK's hosts at the server's port and initializes Settings for
 * a random player. Each test then sets the handlers it needs, starts requests and steps the engine
 * with Until until those handlers have fired. Membership in the Engine collection keeps these
 * tests from running in parallel with other tests in that collection, since they share static
 * engine and SDK state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Gallerex.GALLANO;
using StandIn;
using UnityEngine;
using Xunit;
using Version = Gallerex.GALLANO.Version;

namespace MonsterDash.Tests
{
    [Collection("Engine")]
    public class GallanoTests : IDisposable
    {
        readonly GameServer server = GameServer.Start();
        /// <summary>
        /// A random eight-hex-digit name gives each test instance its own player on the billing
        /// side.
        /// </summary>
        readonly string player = "p" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public GallanoTests()
        {
            // Sets every static non-constant field of GallerexEventManager to null, so handlers
            // left by an earlier test don't fire in this one.
            foreach (var f in typeof(GallerexEventManager).GetFields()) if (f.IsStatic && !f.IsLiteral) f.SetValue(null, null);
            // Both SDK host names are mapped to the local server, so API and store requests reach
            // it.
            Engine.Hosts["api.prod.cmn.example"] = Engine.Hosts["store.example"] = "127.0.0.1:" + server.Port;
            // The current app version has to be set before Initialize, which takes the app number,
            // the player, the platform and the environment.
            Settings.CurrentAppVersion = 16;
            Settings.Initialize(19, player, RuntimePlatform.Android, ENV_TYPE.PRODUCTION);
        }

        public void Dispose() { server.Dispose(); }

        static void Until(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // Steps the engine by a 1/30 s frame at a time so queued requests and callbacks can
            // run, for at most ten seconds of real time; if the condition is still false after
            // that, the assert fails.
            while (!done() && clock.Elapsed.TotalSeconds < 10) { Engine.Step(1 / 30f); System.Threading.Thread.Sleep(1); }
            Assert.True(done());
        }

        void BankInit()
        {
            bool ok = false;
            // Must complete before the balance, product and purchase requests below; an error
            // callback fails the test at once.
            GallerexBridge.Instance.BankInit("YOUR_BANK_PUBLIC_KEY", () => ok = true, e => Assert.Fail("BankInit " + e));
            Until(() => ok);
        }

        [Fact]
        public void CheckUpdateNeedsNoUpdateAndReleasedVersionHasMarketUrl()
        {
            int? updateType = null;
            GallerexEventManager.checkUpdateSuccessEvent = t => updateType = t;
            Version.CheckUpdate();
            Until(() => updateType != null);
            // An update type of 0 is expected, and the released version must report the market URL
            // built from app 19.
            Assert.Equal(0, updateType);
            Assert.True(Version.IsReleased());
            Assert.Equal("https://store.example/apps/19?market_id=2", Version.GetMarketURL());
        }

        [Fact]
        public void BankInitThenMonthlyPurchaseLimitGivesAgeLimitsAndNothingPaid()
        {
            List<PurchaseLimit> limits = null;
            GallerexEventManager.getMonthlyPurchaseLimitSuccessEvent = l => limits = l;
            BankInit();
            GallerexBridge.Instance.requestMonthlyPurchaseLimit();
            Until(() => limits != null);
            // Two age brackets come back, and with nothing bought the monthly purchase read from
            // Bank is zero.
            Assert.Equal(new[] { 15L, 19L }, limits.ConvertAll(l => l.Age));
            Assert.Equal(new[] { 5000L, 10000L }, limits.ConvertAll(l => l.Limit));
            Assert.Equal(0, (long)Bank.ReadMonthlyPurchase());
        }

        [Fact]
        public void BalanceHoldsFreeCurrencyOnlyAndProductsListThisMarket()
        {
            Balance[] balances = null;
            List<Product> products = null;
            GallerexEventManager.getBalanceSuccessEvent = b => balances = b;
            GallerexEventManager.getPurchaseProductSuccessEvent = p => products = p;
            BankInit();
            GallerexBridge.Instance.requestBalance();
            GallerexBridge.Instance.requestPurchaseProduct();
            Until(() => balances != null && products != null);
            // The first balance holds BillingService.FreeGrant as free currency and nothing
            // charged; only the two crystal products are listed, the second with amount 50.
            Assert.Equal(BillingService.FreeGrant, balances[0].free);
            Assert.Equal(0, balances[0].charge);
            Assert.Equal(new[] { "crystal_5", "crystal_60" }, products.ConvertAll(p => p.ProductID));
            Assert.Equal(50, products[1].Amount);
        }

        [Fact]
        public void PurchaseFailsUnpaidAndSucceedsOnlyWhenMarkedPaidAddingItsStorePriceToTheMonth()
        {
            long error = 0;
            string paid = null;
            List<Product> products = null;
            GallerexEventManager.purchaseErrorEvent = e => error = e;
            GallerexEventManager.purchaseSuccessEvent = t => paid = t;
            GallerexEventManager.getPurchaseProductSuccessEvent = p => products = p;
            BankInit();
            GallerexBridge.Instance.requestPurchaseProduct();
            Until(() => products != null);
            Product product = products[0];
            GallerexBridge.Instance.purchase(product);
            Until(() => error != 0);
            // The unpaid product fails with the store code mapped by ConvertCodeExToIn, and no
            // success fires; once MarkPaid has run, the same product succeeds as tx2 and the
            // monthly total reads 600.
            Assert.Equal(ErrorCode.ConvertCodeExToIn(10120107), error);
            Assert.Null(paid);
            server.Billing.MarkPaid(19, player, "crystal_5");
            GallerexBridge.Instance.purchase(product);
            Until(() => paid != null);
            Assert.Equal("tx2", paid);
            Assert.Equal(600, Bank.ReadMonthlyPurchase());
        }

        [Fact]
        public void ErrorCodesMapServerStoreAndUnknownCodes()
        {
            // Server codes and negative store codes map to named internal codes that have
            // messages, while an unknown code maps to UNDEFINED_ERROR; GetErrorMessage given the
            // raw unknown code still returns the unknown-code message.
            Assert.Equal(ErrorCode.PURCHASE_SHORT_BALANCE_ERROR, ErrorCode.ConvertCodeExToIn(10120105));
            Assert.Equal("残高不足エラーです", ErrorCode.GetErrorMessage(ErrorCode.ConvertCodeExToIn(10120105)));
            Assert.Equal(ErrorCode.PURCHASE_USER_CANCEL, ErrorCode.ConvertCodeExToIn(-1005));
            Assert.Equal("ストア決済の途中でユーザーによってキャンセルされました", ErrorCode.GetErrorMessage(ErrorCode.PURCHASE_USER_CANCEL));
            Assert.Equal(ErrorCode.UNDEFINED_ERROR, ErrorCode.ConvertCodeExToIn(12345));
            Assert.Equal("不明なエラーコードです", ErrorCode.GetErrorMessage(12345));
        }
    }
}
