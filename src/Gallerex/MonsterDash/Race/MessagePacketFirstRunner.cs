/*
 * Message with the same FIRST_RUNNER name and fields as AnnouncePacketFirstRunner: player id,
 * runner index and muid. It derives from the message base instead.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MessagePacketFirstRunner : MonsterDashMessagePacket{
        public const string PACKET_NAME = "FIRST_RUNNER";
        public string type = "FIRST_RUNNER";
        public int playerId{
            get; set;
        }
        public int index {
            get; set;
        }
        public long muid{
            get; set;
        }
        public MessagePacketFirstRunner(){
            //no code
        }
        public MessagePacketFirstRunner(int playerId, int index, long muid){
            this.playerId = playerId;
            this.index = index;
            this.muid = muid;
        }
    }
}
