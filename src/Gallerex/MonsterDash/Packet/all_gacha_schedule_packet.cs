/*
 * Holds the three gacha schedule lists (normal, premier, event) and passes the
 * post-deserialization call down to each entry.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class AllGachaSchedulePacket : ApiPacket
    {
        public AllGachaSchedulePacket()
        {
        }

        public List<GachaSchedulePacket> normalGachaSchedulePacketList { get; set; }
        public List<GachaSchedulePacket> premierGachaSchedulePacketList { get; set; }
        public List<GachaSchedulePacket> eventGachaSchedulePacketList { get; set; }

        public override void OnDeserialized()
        {
            // None of the three lists is checked for null, so all three must be present in the
            // data or ForEach throws.
            normalGachaSchedulePacketList.ForEach(gachaSchedulePacket => gachaSchedulePacket.OnDeserialized());
            premierGachaSchedulePacketList.ForEach(gachaSchedulePacket => gachaSchedulePacket.OnDeserialized());
            eventGachaSchedulePacketList.ForEach(gachaSchedulePacket => gachaSchedulePacket.OnDeserialized());
        }
    }
}
