/*
 * Announcement carrying a player id under RACE_GAME_OVER_READY. Neither constructor sets
 * IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceGameOverReady : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_GAME_OVER_READY";
        public string type = "RACE_GAME_OVER_READY";
        public int playerId{
            get; set;
        }
        public AnnouncePacketRaceGameOverReady(){
            //no code
        }
        public AnnouncePacketRaceGameOverReady(int playerId){
            this.playerId = playerId;
        }
    }
}
