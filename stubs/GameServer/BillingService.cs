// Stand-in for the GALLANO account and billing service: sessions, currency products, balances, age limits, transactions and the app version; it answers unpaid. It also answers the store's prices (store.example).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public sealed class BillingService
    {
        /// <summary>The free currency that a new app user starts with; paid currency only comes from a paid transaction.</summary>
        public const long FreeGrant = 100;

        /// <summary>Currency products: serial, market product id, free amount, paid amount, the store's price in yen (the same in both markets).</summary>
        private static readonly object[][] Products = { new object[] { 1L, "crystal_5", 0L, 5L, 600L }, new object[] { 2L, "crystal_60", 10L, 50L, 6000L } };

        private static readonly JArray AgeRestrictions = JArray.Parse("[{age_until:15,purchase_limit:5000},{age_until:19,purchase_limit:10000}]");

        /// <summary>"app/appuid" -> balances by currency id - 1 (free, iPhone, Android).</summary>
        private readonly Dictionary<string, long[]> balances = new Dictionary<string, long[]>();

        /// <summary>transaction id -> {user, market_id, market_product_id, status}.</summary>
        private readonly Dictionary<string, string[]> transactions = new Dictionary<string, string[]>();

        /// <summary>"app/appuid/market product id" store payments that a test made.</summary>
        private readonly List<string> payments = new List<string>();

        /// <summary>A test's own call: the store took that user's payment for that product, so the next purchase of it completes.</summary>
        public void MarkPaid(int appId, string appuid, string marketProductId)
        {
            lock (this) payments.Add(appId + "/" + appuid + "/" + marketProductId);
        }

        /// <summary>The paths of the ENV URL templates that this service answers.</summary>
        public static bool Serves(string path)
        {
            return Regex.IsMatch(path, "^/(auth|currency|app_version|markets)/");
        }

        /// <summary>Answers one request with its JSON and HTTP status; errors are {"error_code": service code}.</summary>
        public string Answer(HttpRequest http, out string status)
        {
            NameValueCollection form = HttpUtility.ParseQueryString(http.Body ?? "");
            status = "200 OK";
            lock (this)
            {
                try
                {
                    return Route(http.Method, http.Path, http.Query, http.Headers, form).ToString(Newtonsoft.Json.Formatting.None);
                }
                catch (Refusal e)
                {
                    status = "400 Bad Request";
                    return new JObject { ["error_code"] = e.Code }.ToString(Newtonsoft.Json.Formatting.None);
                }
            }
        }

        private JObject Route(string method, string path, NameValueCollection query, NameValueCollection headers, NameValueCollection form)
        {
            Match m;
            if (method == "POST" && path == "/auth/csessions")
            {
                string user = Need(form["appid"], "10020100") + "/" + Need(form["appuid"], "10020100");
                if (!balances.ContainsKey(user)) balances[user] = new long[] { FreeGrant, 0, 0 };
                return new JObject { ["csid"] = "cs-" + user.GetHashCode().ToString("x8") + "-" + balances.Count };
            }
            if ((m = Regex.Match(path, "^/app_version/apps/(\\d+)$")).Success)
            {
                int current;
                if (!int.TryParse(headers["app-version"], out current)) Fail("10210100");
                return new JObject { ["latest"] = current, ["must"] = current, ["examination"] = null,
                    ["marketURL"] = "https://store.example/apps/" + m.Groups[1].Value + "?market_id=" + query["market_id"] };
            }
            if ((m = Regex.Match(path, "^/markets/[12]/prices$")).Success)
            {
                string[] ids = (query["product_ids"] ?? "").Split(',');
                return new JObject { ["prices"] = new JObject(Products.Where(p => ids.Contains((string)p[1])).Select(p => new JProperty((string)p[1], (long)p[4]))) };
            }
            if (!(m = Regex.Match(path, "^/currency/apps/(\\d+)/(currency_products|age_restrictions|appusers/([^/]+)(/transactions(/([^/]+))?)?)$")).Success) Fail("10110100");
            if (m.Groups[2].Value == "age_restrictions") return new JObject { ["age_restrictions"] = AgeRestrictions };
            if (m.Groups[2].Value == "currency_products")
            {
                return new JObject { ["currency_products"] = new JArray(Products.Select(p => new JObject {
                    ["currency_product_id"] = (long)p[0],
                    ["markets"] = new JArray(new[] { 1, 2 }.Select(market => new JObject { ["market_id"] = market, ["market_product_id"] = (string)p[1],
                        ["currency_product_details"] = new JArray(new JObject { ["currency_amount"] = (long)p[2] }, new JObject { ["currency_amount"] = (long)p[3] }) })) })) };
            }
            string userKey = m.Groups[1].Value + "/" + Uri.UnescapeDataString(m.Groups[3].Value);
            long[] balance;
            if (!balances.TryGetValue(userKey, out balance)) Fail("10020106");
            if (!m.Groups[4].Success)
            {
                return new JObject { ["currency_categories"] = new JArray(new JObject { ["currency_category_id"] = 1,
                    ["currencies"] = new JArray(balance.Select((amount, i) => new JObject { ["currency_id"] = i + 1, ["currency_balance"] = amount })) }) };
            }
            if (method != "POST") Fail("10110100");
            if (!m.Groups[6].Success)
            {
                string productId = Need(form["market_product_id"], "10110100");
                if (!Products.Any(p => (string)p[1] == productId)) Fail("10120106");
                string id = "tx" + (transactions.Count + 1);
                transactions[id] = new[] { userKey, Need(form["market_id"], "10110100"), productId, "0" };
                return Transaction(id, "");
            }
            string[] transaction;
            if (!transactions.TryGetValue(m.Groups[6].Value, out transaction) || transaction[0] != userKey) Fail("10120102");
            if (transaction[3] == "1") Fail("10120103");
            if (!payments.Remove(userKey + "/" + transaction[2])) Fail("10120107");
            object[] product = Products.First(p => (string)p[1] == transaction[2]);
            transaction[3] = "1";
            balance[0] += (long)product[2];
            balance[transaction[1] == "1" ? 1 : 2] += (long)product[3];
            return Transaction(m.Groups[6].Value, "rid-" + m.Groups[6].Value);
        }

        private JObject Transaction(string id, string rid)
        {
            return new JObject { ["status"] = transactions[id][3], ["transaction_id"] = id, ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["rid"] = rid };
        }

        private static string Need(string value, string code)
        {
            if (string.IsNullOrEmpty(value)) Fail(code);
            return value;
        }

        private static void Fail(string code)
        {
            throw new Refusal { Code = long.Parse(code) };
        }

        private sealed class Refusal : Exception
        {
            public long Code;
        }
    }
}
