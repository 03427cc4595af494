using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// フレンドマッチ参加パケット
    /// </summary>
    public class RaceFriendMatchEnterResultPacket : ApiPacket
    {
        /// <summary>
        /// ホスト名
        /// </summary>
        /// <value>The hostname.</value>
        public string hostname { get; set; }

        /// <summary>
        /// フレンドマッチコード
        /// </summary>
        /// <value>The friend match code.</value>
        public string friendMatchCode { get; set; }
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId { get; set; }
        /// <summary>
        /// 有効時間
        /// </summary>
        /// <value>The expire.</value>
        public int expire { get; set; }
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
        /// 初回勝利報酬である（そのフレンドマッチに参加するメンバーすべてまとめて一つの状態として管理されます） 
        /// </summary>
        /// <value><c>true</c> if first match reward; otherwise, <c>false</c>.</value>
        public bool firstMatchReward { get; set; }
        /// <summary>
        /// 初回勝利報酬の参加プレイヤーＩＤリスト
        /// </summary>
        /// <value>The first match reward player identifier list.</value>
        public List<int> firstMatchRewardPlayerIdList { get; set; }
        /// <summary>
        /// アクションスキル使用タイムアウト期間（秒）
        /// </summary>
        /// <value>The action skill timeout period.</value>
        public float actionSkillTimeoutPeriod{ get; set; }

        /// <summary>
        /// Nothing is derived; values are used as sent. actionSkillTimeoutPeriod is the only timing
        /// value typed as float and stated in seconds, so fractions survive. expire and the two
        /// keepalive values are whole numbers. firstMatchReward is one flag for the whole match,
        /// and firstMatchRewardPlayerIdList stays null when the JSON omits it.
        /// </summary>
        public override void OnDeserialized ()
        {
        }
    }
}
