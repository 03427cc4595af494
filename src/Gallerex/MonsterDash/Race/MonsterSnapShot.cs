/*
 * Per-monster part of a full race snapshot, holding muId, stamina and skill cool time, listed
 * inside PlayerSnapShot. It lacks the monsterIndex found in MonsterParamSnapShot.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class MonsterSnapShot{
        public long muId{
            get; set;
        }
        public float stamina{
            get; set;
        }
        public float skillCoolTime{
            get; set;
        }
        public MonsterSnapShot(){
            //no code
        }
        // Generalized Constructor
        public MonsterSnapShot(long muId, float stamina, float skillCoolTime){
            this.muId = muId;
            this.stamina = stamina;
            this.skillCoolTime = skillCoolTime;
        }
    }
}
