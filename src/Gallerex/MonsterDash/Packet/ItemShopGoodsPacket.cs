/*
 * Goods in one item shop slot: item and quantity, a payment type, and gold, crystal and medal
 * amounts.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Gallerex.Sdk.Core.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    public class ItemShopGoodsPacket: ApiPacket
    {
        public int itemShopId {get; set;}
        public int slotId {get; set;}
        public int itemId {get; set;}
        public int numItem {get; set;}
        /// <summary>
        /// The payment type travels as the enum member name through StringEnumConverter, not as its
        /// number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentTypeCode paymentTypeCode { get; set; }
        public int gold {get; set;}
        public int crystal {get; set;}
        public int medal {get; set;}

        public override void OnDeserialized(){}
    }
}
