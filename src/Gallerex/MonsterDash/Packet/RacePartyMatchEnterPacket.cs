using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// パーティマッチおよび相談ボックス参加パケット
    /// </summary>
    public class RacePartyMatchEnterPacket : RequestPacket
    {
        /// <summary>
        /// パーティマッチ開催タイプコード
        /// </summary>
        /// <value>The party match open type code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public PartyMatchOpenTypeCode partyMatchOpenTypeCode{ get; set; }
        /// <summary>
        /// パーティーマッチコード
        /// </summary>
        /// <value>The party match code.</value>
        public string partyMatchCode { get; set; }
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId { get; set; }
    }
}
