/*
 * Announcement carrying a player id under RACE_START. Neither constructor sets IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceStart : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_START";
        public string type = "RACE_START";
        public int playerId{
            get; set;
        }
        public AnnouncePacketRaceStart(){
            //no code
        }
        public AnnouncePacketRaceStart(int playerId){
            this.playerId = playerId;
        }
    }
}
