/*
 * Message packet with no fields beyond its CONNECTED type.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MessagePacketConnected : MonsterDashMessagePacket{
        public const string PACKET_NAME = "CONNECTED";
        public string type = "CONNECTED";
        public MessagePacketConnected(){
            // no code
        }
    }
}
