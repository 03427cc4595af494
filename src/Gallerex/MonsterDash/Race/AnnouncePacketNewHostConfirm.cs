/*
 * Announcement carrying a single player id under NEW_HOST_CONFIRM. Neither constructor touches
 * IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketNewHostConfirm : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "NEW_HOST_CONFIRM";
        public string type = "NEW_HOST_CONFIRM";
        public int playerId{
            get; set;
        }
        public AnnouncePacketNewHostConfirm(){
            //no code
        }
        public AnnouncePacketNewHostConfirm(int playerId){
            this.playerId = playerId;
        }
    }
}
