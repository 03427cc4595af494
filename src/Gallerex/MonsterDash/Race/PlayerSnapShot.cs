/*
 * One player's entry in a full RaceSnapShot: player id, current runner index, running position,
 * reward ids and per-monster snapshots. Position and monster state therefore travel in one object.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class PlayerSnapShot{
        public int playerId{
            get; set;
        }
        public int runnerIndex{
            get; set;
        }
        public float runningPosition{
            get; set;
        }
        public List<int> rewardIdList{
            get; set;
        }
        public List<MonsterSnapShot> monsterSnapShotList {
            get; set;
        }
        public PlayerSnapShot(){
            // no code
        }
        public PlayerSnapShot(int playerId, int runnerIndex, float runningPosition, List<int> rewardIdList, List<MonsterSnapShot> monsterSnapShotList){
            this.playerId = playerId;
            this.runnerIndex = runnerIndex;
            this.runningPosition = runningPosition;
            // Both lists are kept as the references passed in. They are null when the object is
            // built empty and not filled.
            this.rewardIdList = rewardIdList;
            this.monsterSnapShotList = monsterSnapShotList;
        }
    }
}
