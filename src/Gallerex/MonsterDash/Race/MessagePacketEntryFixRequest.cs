/*
 * Message carrying a player id under RACE_ENTRY_FIX. This is the same name string that
 * AnnouncePacketRaceEntryFix uses for the host's ordered id list.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MessagePacketEntryFixRequest : MonsterDashMessagePacket{
        public const string PACKET_NAME = "RACE_ENTRY_FIX";
        public string type = "RACE_ENTRY_FIX";
        public int playerId{
            get; set;
        }
        public MessagePacketEntryFixRequest(){
            //no code
        }
        public MessagePacketEntryFixRequest(int playerId){
            this.playerId = playerId;
        }
    }
}
