/*
 * Announcement carrying a player id under RACE_READY. Neither constructor sets IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceReady : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_READY";
        public string type = "RACE_READY";
        public int playerId{
            get; set;
        }
        public AnnouncePacketRaceReady(){
            //no code
        }
        public AnnouncePacketRaceReady(int playerId){
            this.playerId = playerId;
        }
    }
}
