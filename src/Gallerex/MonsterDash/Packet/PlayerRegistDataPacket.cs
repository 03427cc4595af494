using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤー登録パケット（渡す情報）
    /// </summary>
    public class PlayerRegistDataPacket : ApiPacket
    {
        /// <summary>
        /// リーダーモンスターマスターパケットリスト
        /// </summary>
        /// <value>The leader monster master packet list.</value>
        public List<MonsterMasterPacket> leaderMonsterMasterPacketList{ get; set; }
        /// <summary>
        /// マスターデータパケット
        /// </summary>
        /// <value>The overall master packet.</value>
        public MasterDataPacket masterDataPacket{ get; set; }
        /// <summary>
        /// チュートリアルステージパケットリスト
        /// </summary>
        /// <value>The tutorial stage packet list.</value>
        public List<TutorialStagePacket> tutorialStagePacketList{ get; set; }
        /// <summary>
        /// URLパケット
        /// </summary>
        /// <value>The URL packet.</value>
        public UrlPacket urlPacket { get; set; }

        /// <summary>
        /// Runs nested hooks in a fixed order: master data, then the URL packet, then each leader
        /// monster. All three members must be non-null.
        /// </summary>
        public override void OnDeserialized ()
        {
            masterDataPacket.OnDeserialized();
            urlPacket.OnDeserialized();
            // Leader monsters get their hooks only after master data has finished its own.
            foreach(MonsterMasterPacket packet in leaderMonsterMasterPacketList){
                packet.OnDeserialized();
            }
        }
    }
}
