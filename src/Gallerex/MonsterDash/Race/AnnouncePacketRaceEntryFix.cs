/*
 * Host-only announcement of the race order as a list of player ids. It shares the RACE_ENTRY_FIX
 * name with MessagePacketEntryFixRequest.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceEntryFix : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_ENTRY_FIX";
        public string type = "RACE_ENTRY_FIX";
        public List<int> orderPlayerIds{
            get; set;
        }
        public AnnouncePacketRaceEntryFix(){
            //no code
        }
        public AnnouncePacketRaceEntryFix(List<int> orderPlayerIds){
            // The list is stored by reference, so later changes by the caller show in this packet.
            this.orderPlayerIds = orderPlayerIds;
            IsHostOnly = true;
        }
    }
}
