using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レース終了結果の詳細
    /// </summary>
    public class RaceEndResultDetailPacket : ApiPacket
    {
        /// <summary>
        /// プレイヤーＩＤ
        /// </summary>
        /// <value>The player identifier.</value>
        public int playerId{ get;set;}
        /// <summary>
        /// レースステータスコード
        /// </summary>
        /// <value>The race status code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RaceStatusCode raceStatusCode{ get; set; }
        /// <summary>
        /// レースシリーズステータスコード
        /// </summary>
        /// <value>The race series status code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RaceSeriesStatusCode raceSeriesStatusCode{ get; set; }
        /// <summary>
        /// レースクリア率コード
        /// </summary>
        /// <value>The race clear rate.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RaceClearRateCode raceClearRateCode{ get; set; }
        /// <summary>
        /// 報酬宝箱タイプコード
        /// </summary>
        /// <value>The reward box type code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public RewardBoxTypeCode rewardBoxTypeCode{ get; set; }
        /// <summary>
        /// レース結果パケットリスト
        /// </summary>
        /// <value>The race result packet list.</value>
        public List<RaceResultPacket> raceResultPacketList{ get; set; }
        /// <summary>
        /// 報酬宝箱タイプコードリスト
        /// </summary>
        /// <value>The reward box type code list.</value>
        public List<RewardBoxTypeCode> rewardBoxTypeCodeList{ get; set; }

        /// <summary>
        /// Nothing is derived, and raceResultPacketList gets no hook call. The four single codes
        /// are written as enum names through StringEnumConverter. The rewardBoxTypeCodeList entries
        /// have no converter, so Json.NET writes them as numbers by default. Reading accepts either
        /// form.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
