using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRacePlayerPositionSnapShot : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_PLAYER_POSITION_SNAP_SHOT";
        public string type = "RACE_PLAYER_POSITION_SNAP_SHOT";
        public int snapShotId{
            get; set;
        }
        public int sendPlayerId{
            get; set;
        }
        /// <summary>
        /// This is a plain float, unlike the XOR-encoded times in AnnouncePacketPlayerRaceResult
        /// and AnnouncePacketRaceTimeTick.
        /// </summary>
        public float raceLapTime{
            get; set;
        }
        public List<PlayerPositionSnapShot> snapShotList{
            get; set;
        }
        public AnnouncePacketRacePlayerPositionSnapShot(){
           //no code
        }
        public AnnouncePacketRacePlayerPositionSnapShot(int snapShotId, int sendPlayerId, float raceLapTime, List<PlayerPositionSnapShot> snapShotList){
            this.snapShotId = snapShotId;
            this.sendPlayerId = sendPlayerId;
            this.raceLapTime = raceLapTime;
            this.snapShotList = snapShotList;
            IsHostOnly = true;
        }
    }
}
