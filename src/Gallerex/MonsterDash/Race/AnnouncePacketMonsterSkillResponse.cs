/*
 * Host-only counterpart of MONSTER_SKILL_REQUEST. It repeats the request's player id, runner index
 * and forced flag, and adds whether the skill is available, the affected player ids and a
 * RandomSkillParameter.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketMonsterSkillResponse : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "MONSTER_SKILL_RESPONSE";
        public string type = "MONSTER_SKILL_RESPONSE";
        public int playerId{
            get; set;
        }
        public int runnerIndex{
            get; set;
        }
        public bool isAvailable{
            get; set;
        }
        public bool isForced{
            get; set;
        }
        /// <summary>
        /// Stored as the reference passed in. It may be null when the packet is built empty.
        /// </summary>
        public List<int> targetPlayerIdList{
            get; set;
        }
        /// <summary>
        /// The property has the same name as its type. In this class, the name resolves to either,
        /// depending on where it is used.
        /// </summary>
        public RandomSkillParameter RandomSkillParameter{
            get; set;
        }
        public AnnouncePacketMonsterSkillResponse(){
            //no code
        }
        public AnnouncePacketMonsterSkillResponse(int playerId, int runnerIndex, bool isAvailable, bool isForced, List<int> targetPlayerIdList, RandomSkillParameter randomSkillParameter){
            this.playerId = playerId;
            this.runnerIndex = runnerIndex;
            this.isAvailable = isAvailable;
            this.isForced = isForced;
            this.targetPlayerIdList = targetPlayerIdList;
            this.RandomSkillParameter = randomSkillParameter;
            // The response is always host-only, whatever the request's IsHostOnly was.
            IsHostOnly = true;
        }
    }
}
