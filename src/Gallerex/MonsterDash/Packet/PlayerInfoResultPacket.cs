/*
 * Full player info response: crystals, player state, stage records, beastiary, friend data and
 * mail. OnDeserialized passes the hook down to each nested packet and to each element of both
 * lists, so every part except the crystal entity must be present.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class PlayerInfoResultPacket : ApiPacket
    {
        /// <summary>
        /// A plain class with no hook, so OnDeserialized skips it.
        /// </summary>
        public CrystalEntity crystalEntity { get; set; }

        public PlayerPacket playerPacket { get; set; }
        public List<PlayerStageRecordPacket> playerStageRecordPacketList { get; set; }
        public AllPlayerBeastiaryPacket allPlayerBeastiaryPacket { get; set; }
        public PlayerFriendPacket playerFriendPacket { get; set; }
        public List<MailPacket> mailPacketList { get; set; }

        public override void OnDeserialized()
        {
            this.playerPacket.OnDeserialized();
            this.playerStageRecordPacketList.ForEach(playerStageRecordPacket => playerStageRecordPacket.OnDeserialized());
            this.allPlayerBeastiaryPacket.OnDeserialized();
            this.playerFriendPacket.OnDeserialized();
            this.mailPacketList.ForEach(mailPacket => mailPacket.OnDeserialized());
        }
    }
}
