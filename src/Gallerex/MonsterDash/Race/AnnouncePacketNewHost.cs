/*
 * Announcement carrying a single player id under NEW_HOST. It has the same shape as
 * NEW_HOST_CONFIRM and PROMOTE_HOST.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketNewHost : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "NEW_HOST";
        public string type = "NEW_HOST";
        public int playerId{
            get; set;
        }
        public AnnouncePacketNewHost(){
            //no code
        }
        public AnnouncePacketNewHost(int playerId){
            this.playerId = playerId;
        }
    }
}
