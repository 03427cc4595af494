/*
 * Announcement with the same three fields as AnnouncePacketFirstRunner: player id, runner index
 * and 64-bit muid. It is sent under its own NPC_FIRST_RUNNER name.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketNpcFirstRunner : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "NPC_FIRST_RUNNER";
        public string type = "NPC_FIRST_RUNNER";
        public int playerId{
            get; set;
        }
        public int index {
            get; set;
        }
        public long muid {
            get; set;
        }
        public AnnouncePacketNpcFirstRunner(){
            //no code
        }
        public AnnouncePacketNpcFirstRunner(int playerId, int index, long muid){
            this.playerId = playerId;
            this.index = index;
            this.muid = muid;
        }
    }
}
