/*
 * Sale response with the total gold, the updated player status and the monster list. The hook
 * reaches the status packet and each monster, so both must be present.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class SellMonsterResultPacket : ApiPacket
    {
        public int totalGold { get; set; }

        public PlayerStatusPacket playerStatusPacket { get; set; }
        public List<PlayerMonsterPacket> playerMonsterPacketList { get; set; }

        public override void OnDeserialized()
        {
            this.playerStatusPacket.OnDeserialized();
            this.playerMonsterPacketList.ForEach(playerMonsterPacket => playerMonsterPacket.OnDeserialized());
        }

    }
}
