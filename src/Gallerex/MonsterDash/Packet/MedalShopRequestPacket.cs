/*
 * Medal shop request naming one item type.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.Core.Utility;
using Gallerex.Sdk.Core.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    public class MedalShopRequestPacket: RequestPacket
    {
        /// <summary>
        /// Sent as the enum member's name through StringEnumConverter, so renaming a member changes
        /// the wire value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MedalShopItemTypeCode medalShopItemTypeCode { get; set; }
    }
}
