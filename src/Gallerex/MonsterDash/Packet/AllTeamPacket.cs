/*
 * Response that bundles the player's status, every team and every owned monster. Its
 * OnDeserialized passes the post-deserialization call down to each nested packet.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModel のクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class AllTeamPacket
         : Sdk.Api.ApiPacket
    {

        public PlayerStatusPacket playerStatusPacket { get; set; }
        public List<TeamPacket> teamPacketList { get; set; }
        public List<PlayerMonsterPacket> playerMonsterPacketList { get; set; }

        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public override void OnDeserialized()
        {
            // The status packet and both lists must be non-null, because nothing here checks them.
            // If one is missing, a NullReferenceException is thrown before the later packets are
            // processed.
            this.playerStatusPacket.OnDeserialized();
            // Teams are finished before monsters. An empty list simply does nothing.
            this.teamPacketList.ForEach((TeamPacket teamPacket) =>
            {
                teamPacket.OnDeserialized();
            });
            this.playerMonsterPacketList.ForEach((PlayerMonsterPacket playerMonsterPacket) =>
            {
                playerMonsterPacket.OnDeserialized();
            });
        }
    }
}
