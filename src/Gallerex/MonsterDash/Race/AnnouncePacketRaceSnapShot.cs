/*
 * Host-only announcement that sends a full RaceSnapShot from a given player. The snapshot nests
 * PlayerSnapShot and MonsterSnapShot lists.
 */
using UnityEngine;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketRaceSnapShot : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "RACE_SNAP_SHOT";
        public string type = "RACE_SNAP_SHOT";
        public int sendPlayerId{
            get; set;
        }
        public RaceSnapShot snapShot{
            get; set;
        }
        public AnnouncePacketRaceSnapShot(){
        //no code
        }
        public AnnouncePacketRaceSnapShot(int sendPlayerId, RaceSnapShot snapShot){
            this.sendPlayerId = sendPlayerId;
            // The snapshot object is stored by reference, not copied.
            this.snapShot = snapShot;
            IsHostOnly = true;
        }
    }
}
