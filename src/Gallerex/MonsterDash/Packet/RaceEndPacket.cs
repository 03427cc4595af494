using System.Collections.Generic;
using Gallerex.Sdk.Api;


namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レース終了パケット
    /// </summary>
    public class RaceEndPacket : RequestPacket
    {
        /// <summary>
        /// マルチトークン
        /// </summary>
        /// <value>The multi token.</value>
        public string multiToken { get; set; }
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }
        /// <summary>
        /// レースユニークＩＤ
        /// </summary>
        /// <value>The ruid.</value>
        public long ruid { get; set; }
        /// <summary>
        /// レースチームパケットリスト
        /// </summary>
        /// <value>The race team packet list.</value>
        public List<RaceTeamPacket> raceTeamPacketList { get; set; }
        /// <summary>
        /// レース結果パケットリスト
        /// </summary>
        /// <value>The race result packet list.</value>
        public List<RaceResultPacket> raceResultPacketList { get; set; }
        /// <summary>
        /// ドロップ報酬宝箱ＩＤリストマップ
        /// </summary>
        /// <value>The drop reward box identifier list map.</value>
        public Dictionary<int,List<int>> dropRewardBoxIdListMap{ get; set; }
        /// <summary>
        /// アクティブプレイヤーＩＤリスト
        /// </summary>
        /// <value>The active player identifier list.</value>
        public List<int> activePlayerIdList { get; set; }
    }
}
