/*
 * Announcement with no fields beyond its RACE_RESUME type.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceResume : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_RESUME";
        public string type = "RACE_RESUME";
        public AnnouncePacketRaceResume(){
            // no code
        }
    }
}
