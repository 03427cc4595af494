/*
 * Host-only announcement that bundles a RaceSeriesStartResultPacket and a RacePacket under
 * GET_READY. It forwards the deserialization hook to both nested packets.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketGetReady : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "GET_READY";
        public string type = "GET_READY";
        public RaceSeriesStartResultPacket raceSeriesStartResultPacket{
            get; set;
        }
        public RacePacket racePacket{
            get; set;
        }
        /// <summary>
        /// This is the only constructor, so every instance built in code is host-only.
        /// </summary>
        public AnnouncePacketGetReady(RaceSeriesStartResultPacket raceSeriesStartResultPacket, RacePacket racePacket){
            this.raceSeriesStartResultPacket = raceSeriesStartResultPacket;
            this.racePacket = racePacket;
            IsHostOnly = true;
        }
        /// <summary>
        /// Each nested packet gets its own OnDeserialized call, and whichever one is null is
        /// skipped. A packet missing one half still finishes setting up the other.
        /// </summary>
        public override void OnDeserialized(){
            if(raceSeriesStartResultPacket != null){
                raceSeriesStartResultPacket.OnDeserialized();
            }
            if(racePacket != null){
                racePacket.OnDeserialized();
            }
        }
    }
}
