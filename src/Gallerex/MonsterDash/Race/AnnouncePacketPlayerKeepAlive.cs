/*
 * Announcement carrying only a player id under PLAYER_KEEP_ALIVE. Neither constructor changes
 * IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPlayerKeepAlive : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PLAYER_KEEP_ALIVE";
        public string type = "PLAYER_KEEP_ALIVE";
        public int playerId{
            get; set;
        }
        public AnnouncePacketPlayerKeepAlive(){
            //no code
        }
        public AnnouncePacketPlayerKeepAlive(int playerId){
            this.playerId = playerId;
        }
    }
}
