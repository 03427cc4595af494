using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースパーティマッチ開催結果パケット
    /// </summary>
    public class RacePartyMatchOpenResultPacket : ApiPacket
    {
        /// <summary>
        /// ホスト名
        /// </summary>
        /// <value>The hostname.</value>
        public string hostname { get; set; }
        /// <summary>
        /// パーティマッチコード
        /// </summary>
        /// <value>The party match code.</value>
        public string partyMatchCode { get; set; }
        /// <summary>
        /// 有効時間
        /// </summary>
        /// <value>The expire.</value>
        public int expire { get; set; }
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }
        /// <summary>
        /// ステージＩＤ
        /// </summary>
        /// <value>The stage identifier.</value>
        public int stageId { get; set; }
        /// <summary>
        /// Keepalive間隔
        /// </summary>
        /// <value>The keepalive interval.</value>
        public int keepaliveInterval{ get; set; }
        /// <summary>
        /// Keepaliveタイムアウト期間
        /// </summary>
        /// <value>The keepalive timeout period.</value>
        public int keepaliveTimeoutPeriod{ get; set; }
        /// <summary>
        /// アクションスキル使用タイムアウト期間（秒）
        /// </summary>
        /// <value>The action skill timeout period.</value>
        public float actionSkillTimeoutPeriod{ get; set; }

        /// <summary>
        /// Nothing is derived. The open side receives rsuid, while the enter result carries
        /// raceSeriesId instead. actionSkillTimeoutPeriod is a float in seconds; expire and the
        /// keepalive values are whole numbers used as sent.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
