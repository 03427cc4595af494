// Stand-in for the game server: shop-api (stamina recovery, monster box extension, gold, medal and item exchange) and
// the player-api calls that the medal exchange makes after it (info, extramember).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace StandIn
{
    public static class ShopApi
    {
        /// <summary>Gold that one crystal buys (exchange-gold).</summary>
        public const int GoldPerCrystal = 100;

        /// <summary>
        /// shop-api?cmd=shop-stamina-recover -> ShopStaminaRecoverPacket: one crystal fills the stamina.
        /// </summary>
        public static JObject StaminaRecover(ApiRequest request)
        {
            var player = request.Player;
            var status = (JObject)player["playerStatusPacket"];
            if ((int)status["nowStamina"] >= (int)status["maxStamina"]) throw new ApiError(411, 0, "stamina is full");
            Pay(player, 1);
            status["nowStamina"] = status["maxStamina"];
            status["lastStaminaDate"] = request.Now;
            return new JObject { ["crystalEntity"] = player["crystalEntity"], ["playerStatusPacket"] = Status(player) };
        }

        /// <summary>
        /// shop-api?cmd=expand-slot (ExpandSlotPacket) -> ExpandSlotResultPacket: one crystal adds the game design's
        /// monsterBoxPerCrystal to the box, up to its maxMonsterBox.
        /// </summary>
        public static JObject ExpandSlot(ApiRequest request)
        {
            var player = request.Player;
            var status = (JObject)player["playerStatusPacket"];
            var design = request.State.Master["m8"];
            int size = (int)status["monsterBoxSize"], max = (int)design["p5"];
            if (size >= max) throw new ApiError(412, 0, "the monster box is at its largest");
            Pay(player, 1);
            status["monsterBoxSize"] = Math.Min(max, size + (int)design["p4"]);
            return new JObject
            {
                ["crystalEntity"] = player["crystalEntity"],
                ["playerStatusPacket"] = Status(player),
                ["playerMonsterPacketList"] = ServerState.List(player, "playerMonsterPacketList"),
            };
        }

        /// <summary>
        /// shop-api?cmd=exchange-gold (ExchangeGoldPacket) -> PlayerStatusPacket: crystalNum crystals for GoldPerCrystal gold each.
        /// </summary>
        public static JObject ExchangeGold(ApiRequest request)
        {
            var player = request.Player;
            int crystals = (int)request.Packet["crystalNum"];
            if (crystals < 1) throw new ApiError(413, 0, "no crystals to exchange");
            Pay(player, crystals);
            player["playerStatusPacket"]["gold"] = (int)player["playerStatusPacket"]["gold"] + crystals * GoldPerCrystal;
            return Status(player);
        }

        /// <summary>
        /// shop-api?cmd=medal-shop (MedalShopRequestPacket) -> PlayerMedalExtensionPacket: the next level of that kind in the
        /// master's medal shop (m10), for its medals; stamina, friend and box levels raise those limits by its extension.
        /// </summary>
        public static JObject MedalShop(ApiRequest request)
        {
            var player = request.Player;
            var status = (JObject)player["playerStatusPacket"];
            string kind = (string)request.Packet["medalShopItemTypeCode"];
            var levels = Own(player, "playerMedalExtensionPacketList");
            var level = levels.FirstOrDefault(l => (string)l["medalShopItemTypeCode"] == kind);
            int next = (level == null ? 0 : (int)level["extensionLevel"]) + 1;
            var shop = ((JArray)request.State.Master["m10"]).FirstOrDefault(s => (string)s["p0"] == kind);
            var item = shop == null ? null : shop["l0"].FirstOrDefault(i => (int)i["p2"] == next);
            if (item == null) throw new ApiError(414, 0, "nothing more to exchange");
            Spend(status, "medal", (int)item["p3"]);
            string limit = kind == "STAMINA_EXTENSION" ? "maxStamina" : kind == "FRIEND_EXTENSION" ? "maxFriend"
                : kind == "MONSTER_BOX_EXTENSION" ? "monsterBoxSize" : null;
            if (limit != null) status[limit] = (int)status[limit] + (int)item["p4"];
            if (level == null) levels.Add(level = new JObject { ["medalShopItemTypeCode"] = kind });
            level["extensionLevel"] = next;
            return new JObject { ["playerMedalExtensionPacketList"] = MedalLevels(request.State, player) };
        }

        /// <summary>
        /// The player's level of every kind of the master's medal shop (m10), 0 when never bought.
        /// </summary>
        public static JArray MedalLevels(ServerState state, JObject player)
        {
            var levels = ServerState.List(player, "playerMedalExtensionPacketList");
            return new JArray(state.Master["m10"].Select(shop => new JObject
            {
                ["medalShopItemTypeCode"] = shop["p0"],
                ["extensionLevel"] = levels.Where(l => (string)l["medalShopItemTypeCode"] == (string)shop["p0"]).Select(l => (int)l["extensionLevel"]).FirstOrDefault(),
            }));
        }

        /// <summary>
        /// shop-api?cmd=item-shop (ItemShopRequestPacket) -> ItemShopResultPacket: the goods of that slot of an item shop
        /// open now (its schedule, and its day of the week when weekly), for crystals, gold or medals.
        /// </summary>
        public static JObject ItemShop(ApiRequest request)
        {
            var player = request.Player;
            var status = (JObject)player["playerStatusPacket"];
            int shopId = (int)request.Packet["itemShopId"], slotId = (int)request.Packet["slotId"];
            var shop = ServerState.List(request.State.GameData, "itemShopSchedulePacketList").FirstOrDefault(s =>
                (int)s["itemShopPacket"]["itemShopId"] == shopId && Open(s["schedulePacket"], request.Now));
            var goods = shop == null ? null : shop["itemShopPacket"]["itemShopGoodsPacketList"].FirstOrDefault(g => (int)g["slotId"] == slotId);
            if (goods == null) throw new ApiError(416, 0, "this item shop is closed");
            switch ((string)goods["paymentTypeCode"])
            {
                case "CRYSTAL": Pay(player, (int)goods["crystal"]); break;
                case "GOLD": Spend(status, "gold", (int)goods["gold"]); break;
                default: Spend(status, "medal", (int)goods["medal"]); break;
            }
            var items = Own(player, "playerItemPacketList");
            var owned = items.FirstOrDefault(i => (int)i["itemId"] == (int)goods["itemId"]);
            if (owned == null) items.Add(owned = new JObject { ["itemId"] = goods["itemId"], ["numItem"] = 0 });
            owned["numItem"] = (int)owned["numItem"] + (int)goods["numItem"];
            var login = LoginOf(request, player);
            return new JObject { ["playerPacket"] = login["playerPacket"], ["crystalEntity"] = login["crystalEntity"] };
        }

        /// <summary>
        /// player-api?cmd=info -> PlayerInfoResultPacket: the player's parts of the login packet.
        /// </summary>
        public static JObject PlayerInfo(ApiRequest request)
        {
            var login = LoginOf(request, request.Player);
            string[] parts = { "crystalEntity", "playerPacket", "playerStageRecordPacketList", "allPlayerBeastiaryPacket", "playerFriendPacket", "mailPacketList" };
            return new JObject(login.Properties().Where(p => parts.Contains(p.Name)));
        }

        /// <summary>
        /// player-api?cmd=extramember -> PlayerExtraMemberResultPacket: the other players, friends first, as at login.
        /// </summary>
        public static JObject ExtraMember(ApiRequest request)
        {
            var player = request.Player;
            var result = (JObject)LoginOf(request, player)["playerExtraMemberResultPacket"];
            foreach (var self in result["playerExtraMemberPacketList"].Where(m => m["playerSnapshotPacket"]["playerId"].Equals(player["playerProfilePacket"]["playerId"])).ToList())
                self.Remove();
            return result;
        }

        /// <summary>The login packet of the player's state, built on a copy so that nothing of the login happens.</summary>
        private static JObject LoginOf(ApiRequest request, JObject player)
        {
            return LoginApi.Login(request, (JObject)player.DeepClone());
        }

        /// <summary>The player's PlayerStatusPacket as sent, with the monster count.</summary>
        private static JObject Status(JObject player)
        {
            var status = (JObject)player["playerStatusPacket"].DeepClone();
            status["totalMonsterCount"] = ServerState.List(player, "playerMonsterPacketList").Count;
            return status;
        }

        /// <summary>Takes the crystals, free ones first; a player who has too few is refused.</summary>
        private static void Pay(JObject player, int crystals)
        {
            var entity = player["crystalEntity"];
            int free = (int)entity["freeCrystal"], charge = (int)entity["chargeCrystal"];
            if (free + charge < crystals) throw new ApiError(410, 0, "not enough crystals");
            entity["freeCrystal"] = Math.Max(0, free - crystals);
            entity["chargeCrystal"] = charge - Math.Max(0, crystals - free);
        }

        private static void Spend(JObject status, string name, int amount)
        {
            int has = (int?)status[name] ?? 0;
            if (has < amount) throw new ApiError(415, 0, "not enough " + name);
            status[name] = has - amount;
        }

        /// <summary>A list of the player's state, added when the files leave it out.</summary>
        private static JArray Own(JObject player, string name)
        {
            if (!(player[name] is JArray)) player[name] = new JArray();
            return (JArray)player[name];
        }

        private static bool Open(JToken schedule, DateTime now)
        {
            return (DateTime)schedule["startDate"] <= now && now <= (DateTime)schedule["endDate"]
                && ((string)schedule["scheduleTypeCode"] != "WEEKLY" || (string)schedule["dayOfWeekCode"] == now.DayOfWeek.ToString().ToUpperInvariant());
        }
    }
}
