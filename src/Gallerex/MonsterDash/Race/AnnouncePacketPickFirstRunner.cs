/*
 * Announcement with no fields beyond its PICK_FIRST_RUNNER type. Its constructor sets nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPickFirstRunner : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PICK_FIRST_RUNNER";
        public string type = "PICK_FIRST_RUNNER";
        public AnnouncePacketPickFirstRunner(){
            //no code
        }
    }
}
