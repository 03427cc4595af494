/*
 * Announcement naming the player who left, in leavePlayerId. It is not marked host-only.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPlayerLeave : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PLAYER_LEAVE";
        public string type = "PLAYER_LEAVE";
        public int leavePlayerId{
            get; set;
        }
        public AnnouncePacketPlayerLeave(){
            //no code
        }
        public AnnouncePacketPlayerLeave(int leavePlayerId){
            this.leavePlayerId = leavePlayerId;
        }
    }
}
