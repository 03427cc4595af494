/*
 * Announcement carrying a player id under PROMOTE_HOST. There is no parameterless constructor, so
 * code creating it must supply the id.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPromoteHost : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PROMOTE_HOST";
        public string type = "PROMOTE_HOST";
        public int playerId{
            get; set;
        }
        public AnnouncePacketPromoteHost(int playerId){
            this.playerId = playerId;
        }
    }
}
