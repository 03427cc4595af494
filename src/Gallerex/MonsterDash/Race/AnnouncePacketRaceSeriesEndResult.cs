/*
 * Host-only wrapper that sends a RaceSeriesEndResultPacket under RACE_SERIES_END. Unlike
 * AnnouncePacketGetReady, it does not forward OnDeserialized to its nested packet.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceSeriesEndResult : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_SERIES_END";
        public string type = "RACE_SERIES_END";
        public RaceSeriesEndResultPacket raceSeriesEndResultPacket{
            get; set;
        }
        public AnnouncePacketRaceSeriesEndResult(RaceSeriesEndResultPacket raceSeriesEndResultPacket){
            this.raceSeriesEndResultPacket = raceSeriesEndResultPacket;
            IsHostOnly = true;
        }
    }
}
