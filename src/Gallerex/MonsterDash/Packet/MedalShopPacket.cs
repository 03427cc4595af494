/*
 * Groups medal shop items under one item type code and, once parsed, runs each item's post-parse
 * hook in list order.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// MedalShopパケット
    /// </summary>
    public class MedalShopPacket : ApiPacket
    {
        [JsonProperty("p0")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MedalShopItemTypeCode medalShopItemTypeCode { get; set; }

        [JsonProperty("l0")]
        public List<MedalShopItemPacket> medalShopItemPacketList { get; set; }

        public override void OnDeserialized()
        {
            // The l0 list must be non-null, since ForEach is called on it without a check; an
            // empty list simply does nothing.
            this.medalShopItemPacketList.ForEach(medalShopItemPacket => medalShopItemPacket.OnDeserialized());
        }
    }
}
