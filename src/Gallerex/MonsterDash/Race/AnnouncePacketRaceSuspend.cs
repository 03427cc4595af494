/*
 * Announcement with a player id and a whole-number suspendSec. No constructor sets them, so they
 * come only from property setters or deserialization.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceSuspend : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_SUSPEND";
        public string type = "RACE_SUSPEND";
        public int playerId{
            get; set;
        }
        public int suspendSec{
            get; set;
        }
        public AnnouncePacketRaceSuspend(){
            //no code
        }
    }
}
