/*
 * Field-less announcement whose constructor, unlike its field-less siblings, marks it host-only.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceRunningFinish : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_RUNNING_FINISH";
        public string type = "RACE_RUNNING_FINISH";
        public AnnouncePacketRaceRunningFinish(){
            IsHostOnly = true;
        }
    }
}
