using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースコンティニューパケット
    /// </summary>
    public class RaceContinuePacket : RequestPacket
    {
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        public string rsuid;
        /// <summary>
        /// レースユニークＩＤ
        /// </summary>
        public long ruid;
        /// <summary>
        /// マルチトークン
        /// </summary>
        /// <value>The multi token.</value>
        public string multiToken { get; set; }
        /// <summary>
        /// アクティブプレイヤーＩＤリスト
        /// </summary>
        /// <value>The active player identifier list.</value>
        public List<int> activePlayerIdList { get; set; }
    }
}
