/*
 * Host-only announcement that shares an rsuid string and a RaceApiMultiToken under
 * SHARE_MULTI_TOKEN.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketShareMultiToken : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "SHARE_MULTI_TOKEN";
        public string type = "SHARE_MULTI_TOKEN";
        public string rsuid{
            get; set;
        }
        public RaceApiMultiToken raceApiMultiToken{
            get; set;
        }
        public AnnouncePacketShareMultiToken(){
            //no code
        }
        public AnnouncePacketShareMultiToken(string rsuid, RaceApiMultiToken raceApiMulitToken){
            this.rsuid = rsuid;
            // RaceApiMultiToken is a struct, so this copies it. Later changes to the caller's
            // token do not reach this packet.
            this.raceApiMultiToken = raceApiMulitToken;
            IsHostOnly = true;
        }
    }
}
