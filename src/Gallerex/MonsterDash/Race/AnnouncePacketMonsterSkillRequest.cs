/*
 * Announcement that a player asks for a monster skill on a given runner index, with a flag for
 * forced use.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketMonsterSkillRequest : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "MONSTER_SKILL_REQUEST";
        public string type = "MONSTER_SKILL_REQUEST";
        public int playerId{
            get; set;
        }
        public int runnerIndex{
            get; set;
        }
        public bool isForced{
            get; set;
        }
        public AnnouncePacketMonsterSkillRequest(){
            //no code
        }
        public AnnouncePacketMonsterSkillRequest(int playerId, int runnerIndex, bool isForced, bool isHostOnly){
            this.playerId = playerId;
            this.runnerIndex = runnerIndex;
            this.isForced = isForced;
            // The caller chooses host-only here. Most announcements in this folder fix that value
            // to true.
            IsHostOnly = isHostOnly;
        }
    }
}
