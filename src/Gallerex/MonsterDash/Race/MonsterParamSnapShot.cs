/*
 * Per-monster values in a parameter snapshot: a long muId, the monster's index, stamina and skill
 * cool time. These are listed inside PlayerParamSnapShot. It matches MonsterSnapShot except for
 * the added monsterIndex.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MonsterParamSnapShot{
        public long muId{
            get; set;
        }
        public int monsterIndex{
            get; set;
        }
        public float stamina{
            get; set;
        }
        public float skillCoolTime{
            get; set;
        }
        public MonsterParamSnapShot(){
            //no code
        }
        // Generalized Constructor
        public MonsterParamSnapShot(long muId, int monsterIndex, float stamina, float skillCoolTime){
            this.muId = muId;
            this.monsterIndex = monsterIndex;
            this.stamina = stamina;
            this.skillCoolTime = skillCoolTime;
        }
    }
}
