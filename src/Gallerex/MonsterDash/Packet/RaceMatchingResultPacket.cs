using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースマッチング結果パケット
    /// </summary>
    public class RaceMatchingResultPacket : ApiPacket
    {
        /// <summary>
        /// ホスト名
        /// </summary>
        /// <value>The hostname.</value>
        public string hostname { get; set; }
        /// <summary>
        /// マッチングＩＤ
        /// </summary>
        /// <value>The matching identifier.</value>
        public string matchingId { get; set; }
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }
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
        /// NPCマッチング時間（秒）
        /// </summary>
        /// <value>The npc matching period.</value>
        public int npcMatchingPeriod{ get; set; }
        /// <summary>
        /// アクションスキル使用タイムアウト期間（秒）
        /// </summary>
        /// <value>The action skill timeout period.</value>
        public float actionSkillTimeoutPeriod{ get; set; }

        /// <summary>
        /// Nothing is derived. npcMatchingPeriod is in whole seconds and actionSkillTimeoutPeriod
        /// is in seconds as a float. Unlike the friend and party results there is no expire, and
        /// matchingId stands where a match code would be.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
