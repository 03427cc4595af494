using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;


namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レース結果のパケット
    /// </summary>
    public class RaceResultPacket : RequestPacket
    {
        /// <summary>
        /// コースレインコード
        /// </summary>
        /// <value>The course lane code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public CourseLaneCode courseLaneCode { get; set; }
        /// <summary>
        /// プレイヤーＩＤ
        /// </summary>
        /// <value>The player identifier.</value>
        public int playerId { get; set; }
        /// <summary>
        /// レース結果コード
        /// </summary>
        /// <value>The race result code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RaceResultCode raceResultCode{ get; set;}
        /// <summary>
        /// レースタイム記録（秒）
        /// </summary>
        /// <value>The race time record.</value>
        public float timeRecord{get;set;}
        /// <summary>
        /// ポイント
        /// </summary>
        /// <value>The point.</value>
        public int point{ get; set;}
    }
}
