/*
 * One player's entry in a RACE_PLAYER_PARAM_SNAP_SHOT announcement. It holds the player id and
 * that player's MonsterParamSnapShot list, stored by reference.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class PlayerParamSnapShot{
        public int playerId{
            get; set;
        }
        public List<MonsterParamSnapShot> monsterParamSnapShotList {
            get; set;
        }
        public PlayerParamSnapShot(){
            //no code
        }
        public PlayerParamSnapShot(int playerId, List<MonsterParamSnapShot> monsterParamSnapShotList){
            this.playerId = playerId;
            this.monsterParamSnapShotList = monsterParamSnapShotList;
        }
    }
}
