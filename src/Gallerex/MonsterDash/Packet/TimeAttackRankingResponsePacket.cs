using System;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TimeAttackRankingResponsePacket
        : Sdk.Api.ApiPacket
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

        /// <summary>
        /// Aggregate the number of users entries in the Time Attack most recently
        /// </summary>
        public int entryCount { get; set; }

        /// <summary>
        /// My Ranking
        /// </summary>
        public TimeAttackRankingPacket myTimeAttackRankingPacket { get; set; }

        /// <summary>
        /// Ranking List
        /// </summary>
        public List<TimeAttackRankingPacket> timeAttackRankingPacketList { get; set; }

        /// <summary>
        /// This is a public field, not a property; Newtonsoft maps public fields by default, so it
        /// is still read from the JSON.
        /// </summary>
        public DateTime updateDate;

        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
            // The player's own ranking and the list may each be missing, so each is null-checked
            // before its hook runs. Each entry's hook then parses its teamMember string, which
            // throws if that string is null.
            if (myTimeAttackRankingPacket != null)
            {
                myTimeAttackRankingPacket.OnDeserialized();
            }
            if (timeAttackRankingPacketList != null)
            {
                timeAttackRankingPacketList.ForEach((TimeAttackRankingPacket timeAttackRankingPacket) =>
                {
                    timeAttackRankingPacket.OnDeserialized();
                });
            }
        }
    }
}
