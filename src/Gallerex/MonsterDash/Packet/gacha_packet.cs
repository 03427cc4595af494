/*
 * Request packet that names a gacha by id and type, with the number of draws in count.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class GachaPacket : RequestPacket
    {
        public GachaPacket()
        {

        }

        public int gachaId { get; set; }

        /// <summary>
        /// Sent as the enum's name string rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public GachaTypeCode gachaTypeCode { get; set; }

        public int count { get; set; }
    }
}
