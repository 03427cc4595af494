using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースリターンのパケット
    /// </summary>
    public class RaceReturnPacket : RequestPacket {

        /// <summary>
        /// レースリターンコード
        /// </summary>
        /// <value>The race return code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RaceReturnCode raceReturnCode { get; set; }
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }

    }

}
