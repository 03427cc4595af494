/*
 * Announcement with no fields beyond its RACE_GAME_OVER type. Its constructor sets nothing.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceGameOver : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_GAME_OVER";
        public string type = "RACE_GAME_OVER";
        public AnnouncePacketRaceGameOver(){
            //no code
        }
    }
}
