/*
 * Announcement that a player made a nice touch, with the float position where it happened. It is
 * not marked host-only.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketNiceTouch : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "NICE_TOUCH";
        public string type = "NICE_TOUCH";
        public int playerId{
            get; set;
        }
        public float position{
            get; set;
        }
        public AnnouncePacketNiceTouch(){
            //no code
        }
        public AnnouncePacketNiceTouch(int playerId, float position){
            this.playerId = playerId;
            this.position = position;
        }
    }
}
