/*
 * Command packet, serialized through MonsterDashCommandPacket, that carries a player id and an
 * authority type. These are the same two fields as AnnouncePacketAuthorityNone, but sent as a
 * command rather than an announcement.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class CommandPacketAuthorityConfirm : MonsterDashCommandPacket{
        public const string PACKET_NAME = "AUTHORITY_CONFIRM";
        public string type = "AUTHORITY_CONFIRM";
        public int playerId{
            get; set;
        }
        public RaceConstants.AUTHORITY_TYPE authorityType{
            get; set;
        }
        public CommandPacketAuthorityConfirm(){
        //no code
        }
        public CommandPacketAuthorityConfirm(int playerId, RaceConstants.AUTHORITY_TYPE authorityType)
        {
            this.playerId = playerId;
            this.authorityType = authorityType;
        }
    }
}
