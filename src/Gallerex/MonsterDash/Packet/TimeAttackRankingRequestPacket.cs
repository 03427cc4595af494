using System;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModel のクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TimeAttackRankingRequestPacket
        : RequestPacket
    {

        /// <summary>
        /// タイムアタックID
        /// </summary>
        public int timeAttackId { get; set; }

        /// <summary>
        /// Return Start Index
        /// </summary>
        public int startIndex { get; set; }

        /// <summary>
        /// Return End Index
        /// </summary>
        public int endIndex { get; set; }
        
    }
}
