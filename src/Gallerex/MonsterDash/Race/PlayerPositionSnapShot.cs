/*
 * One entry in a RACE_PLAYER_POSITION_SNAP_SHOT announcement: player id, runner index, running
 * position and raw speed. Compared with PlayerSnapShot it drops the reward and monster lists but
 * adds runnerRawSpeed.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class PlayerPositionSnapShot{
        public int playerId{
            get; set;
        }
        public int runnerIndex{
            get; set;
        }
        public float runningPosition{
            get; set;
        }
        public float runnerRawSpeed{
            get; set;
        }
        public PlayerPositionSnapShot(){
        //no code
        }
        public PlayerPositionSnapShot(int playerId, int runnerIndex, float runningPosition, float runnerRawSpeed){
            this.playerId = playerId;
            this.runnerIndex = runnerIndex;
            this.runningPosition = runningPosition;
            this.runnerRawSpeed = runnerRawSpeed;
        }
    }
}
