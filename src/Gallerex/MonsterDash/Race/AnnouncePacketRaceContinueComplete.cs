/*
 * Announcement with no fields beyond its RACE_CONTINUE_COMPLETE type. Its constructor sets
 * nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceContinueComplete : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_CONTINUE_COMPLETE";
        public string type = "RACE_CONTINUE_COMPLETE";
        public AnnouncePacketRaceContinueComplete(){
            //no code
        }
    }
}
