/*
 * Describes one medal shop item read from keys p0 to p7: its id, a type code read as an enum name,
 * the medal, extension and extension level values, a model id, and display name and text. Its
 * post-parse hook does nothing.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// MedalShopItemパケット
    /// </summary>
    public class MedalShopItemPacket : ApiPacket
    {
        [JsonProperty("p0")]
        public int medalShopItemId { get; set; }

        /// <summary>
        /// StringEnumConverter reads this code from its enum name string, and a name not in
        /// MedalShopItemTypeCode fails deserialization.
        /// </summary>
        [JsonProperty("p1")]
        [JsonConverter(typeof(StringEnumConverter))]
        public MedalShopItemTypeCode medalShopItemTypeCode { get; set; }

        [JsonProperty("p2")]
        public int extensionLevel { get; set; }

        [JsonProperty("p3")]
        public int medal { get; set; }

        [JsonProperty("p4")]
        public int extension { get; set; }

        [JsonProperty("p5")]
        public int modelId { get; set; }

        [JsonProperty("p6")]
        public string medalShopItemName { get; set; }

        [JsonProperty("p7")]
        public string medalShopItemtext { get; set; }

        /// <summary>
        /// パース完了後の処理
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
