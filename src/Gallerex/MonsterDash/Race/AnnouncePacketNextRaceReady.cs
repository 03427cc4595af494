/*
 * Announcement with no fields beyond its NEXT_RACE_READY type. Its constructor sets nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketNextRaceReady : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "NEXT_RACE_READY";
        public string type = "NEXT_RACE_READY";
        public AnnouncePacketNextRaceReady(){
            //no code
        }
    }
}
