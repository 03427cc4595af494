/*
 * Announcement carrying a player id under RACE_RESULT_END. Neither constructor sets IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceResultEnd : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_RESULT_END";
        public string type = "RACE_RESULT_END";
        public int playerId{
            get; set;
        }
        public AnnouncePacketRaceResultEnd(){
            //no code
        }
        public AnnouncePacketRaceResultEnd(int playerId){
            this.playerId = playerId;
        }
    }
}
