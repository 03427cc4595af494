using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースパーティマッチ開催リクエストパケット
    /// </summary>
    public class RacePartyMatchOpenPacket : RequestPacket
    {
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId{ get; set; }
        /// <summary>
        /// パーティマッチ開催タイプコード
        /// </summary>
        /// <value>The party match open type code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PartyMatchOpenTypeCode partyMatchOpenTypeCode{ get; set; }
    }
}
