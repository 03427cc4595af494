/*
 * Announcement that a player made a start dash, with the dash time as a float. Its constructor
 * does not set IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketStartDash : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "START_DASH";
        public string type = "START_DASH";
        public int playerId{
            get; set;
        }
        public float startDashTime{
            get; set;
        }
        public AnnouncePacketStartDash(){
            //no code
        }
        public AnnouncePacketStartDash(int playerId, float startDashTime){
            this.playerId = playerId;
            this.startDashTime = startDashTime;
        }
    }
}
