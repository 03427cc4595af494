/*
 * Host-only announcement that carries a player id and an authority type. Its public `type` field
 * repeats PACKET_NAME, so the name travels inside the JSON body.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketAuthorityNone : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "AUTHORITY_NONE";
        public string type = "AUTHORITY_NONE";
        public int playerId{
            get; set;
        }
        public RaceConstants.AUTHORITY_TYPE authorityType{
            get; set;
        }
        public AnnouncePacketAuthorityNone(){
            //no code
        }
        public AnnouncePacketAuthorityNone(int playerId, RaceConstants.AUTHORITY_TYPE authorityType){
            this.playerId = playerId;
            this.authorityType = authorityType;
            // Only this constructor sets the packet host-only. The empty constructor leaves
            // IsHostOnly as the base class sets it.
            IsHostOnly = true;
        }
    }
}
