/*
 * Host-only wrapper that sends a RaceEndResultPacket under the name RACE_END. Its only constructor
 * requires that packet and sets host-only.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceEndResult : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_END";
        public string type = "RACE_END";
        public RaceEndResultPacket raceEndResultPacket{
            get; set;
        }
        public AnnouncePacketRaceEndResult(RaceEndResultPacket raceEndResultPacket){
            this.raceEndResultPacket = raceEndResultPacket;
            IsHostOnly = true;
        }
    }
}
