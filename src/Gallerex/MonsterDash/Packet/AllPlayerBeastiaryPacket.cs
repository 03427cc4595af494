/*
 * Holds a player's beastiary entries and a count, and passes the deserialization hook on to each
 * entry in the list.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class AllPlayerBeastiaryPacket : ApiPacket
    {

        public int beastiaryCount { get; set; }

        public List<PlayerBeastiaryPacket> playerBeastiaryPacketList { get; set; }

        public override void OnDeserialized()
        {
            // The list must be present in the payload, even if it is empty.
            this.playerBeastiaryPacketList.ForEach(playerBeastiaryPacket => playerBeastiaryPacket.OnDeserialized());
        }

    }
}
