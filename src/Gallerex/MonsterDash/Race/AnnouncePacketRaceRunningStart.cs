/*
 * Announcement with no fields beyond its RACE_RUNNING_START type. Its constructor sets nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceRunningStart : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_RUNNING_START";
        public string type = "RACE_RUNNING_START";
        public AnnouncePacketRaceRunningStart(){
            //no code
        }
    }
}
