using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーステージレコードパケット
    /// </summary>
    public class PlayerStageRecordPacket : ApiPacket
    {
        /// <summary>
        /// ステージＩＤ
        /// </summary>
        /// <value>The stage identifier.</value>
        public int stageId{ get; set; }
        /// <summary>
        /// クリアフラグ
        /// </summary>
        /// <value><c>true</c> if clear flag; otherwise, <c>false</c>.</value>
        public bool clearFlag{ get; set; }
        /// <summary>
        /// 参加フラグ
        /// </summary>
        /// <value><c>true</c> if entry flag; otherwise, <c>false</c>.</value>
        public bool entryFlag{ get; set; }
        /// <summary>
        /// レース戦歴パケットリスト
        /// </summary>
        /// <value>The race series record packet list.</value>
        public List<PlayerRaceSeriesRecordPacket> playerRaceSeriesRecordPacketList{ get; set; }

        /// <summary>
        /// Only the race series records carry derived state; stageId and the two flags are used as
        /// sent.
        /// </summary>
        public override void OnDeserialized ()
        {
            // The list must be non-null. An empty list is allowed and leaves nothing to do.
            playerRaceSeriesRecordPacketList.ForEach (
                delegate(PlayerRaceSeriesRecordPacket playerRaceSeriesRecordPacket) {
                    playerRaceSeriesRecordPacket.OnDeserialized ();
                }
            );
        }
    }
}
