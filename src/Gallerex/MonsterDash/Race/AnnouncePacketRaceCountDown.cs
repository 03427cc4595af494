/*
 * Announcement with no fields beyond its RACE_COUNT_DOWN type. Its constructor sets nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceCountDown : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_COUNT_DOWN";
        public string type = "RACE_COUNT_DOWN";
        public AnnouncePacketRaceCountDown(){
            //no code
        }
    }
}
