/*
 * Host-only announcement of monster parameters. It holds a snapshot id, the sending player, the
 * race lap time, and a list of PlayerParamSnapShot entries, each with its own MonsterParamSnapShot
 * list.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRacePlayerParamSnapShot : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_PLAYER_PARAM_SNAP_SHOT";
        public string type = "RACE_PLAYER_PARAM_SNAP_SHOT";
        /// <summary>
        /// The id is stored as passed; nothing here assigns or checks its order.
        /// </summary>
        public int snapShotId{
            get; set;
        }
        public int sendPlayerId{
            get; set;
        }
        /// <summary>
        /// This is a plain float, unlike the XOR-encoded lap time in
        /// AnnouncePacketPlayerRaceResult.
        /// </summary>
        public float raceLapTime{
            get; set;
        }
        public List<PlayerParamSnapShot> snapShotList{
            get; set;
        }
        public AnnouncePacketRacePlayerParamSnapShot(){
            //no code
        }
        public AnnouncePacketRacePlayerParamSnapShot(int snapShotId, int sendPlayerId, float raceLapTime, List<PlayerParamSnapShot> snapShotList){
            this.snapShotId = snapShotId;
            this.sendPlayerId = sendPlayerId;
            this.raceLapTime = raceLapTime;
            this.snapShotList = snapShotList;
            IsHostOnly = true;
        }
    }
}
