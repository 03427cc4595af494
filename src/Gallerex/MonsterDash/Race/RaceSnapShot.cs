/*
 * Root of a full race snapshot: the race time it was taken at, plus a list of PlayerSnapShot
 * entries. AnnouncePacketRaceSnapShot sends it, and the list is stored by reference.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Race;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race{
    public class RaceSnapShot{
        public float raceTime{
            get; set;
        }
        public List<PlayerSnapShot> playerSnapShotList{
            get; set;
        }
        public RaceSnapShot(){
        //no code
        }
        public RaceSnapShot(float raceTime, List<PlayerSnapShot> playerSnapShotList){
            this.raceTime = raceTime;
            this.playerSnapShotList = playerSnapShotList;
        }
    }
}
