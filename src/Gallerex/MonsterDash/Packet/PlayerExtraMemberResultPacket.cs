/*
 * List of extra-member packets. After deserialization each element gets its hook, which in turn
 * reaches that element's snapshot, so the list must be present.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerExtraMemberResultPacket : ApiPacket
    {
        public List<PlayerExtraMemberPacket> playerExtraMemberPacketList { get; set; }

        public override void OnDeserialized()
        {
            this.playerExtraMemberPacketList.ForEach(playerSnapshotPacket => playerSnapshotPacket.OnDeserialized());
        }
    }
}
