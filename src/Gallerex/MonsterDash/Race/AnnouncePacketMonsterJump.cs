/*
 * Announcement that a player's monster, named by monsterId, jumped. The constructor fills only the
 * two ids and leaves IsHostOnly untouched.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketMonsterJump : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "MONSTER_JUMP";
        public string type = "MONSTER_JUMP";
        public int playerId{
            get; set;
        }
        public int monsterId{
            get; set;
        }
        public AnnouncePacketMonsterJump(){
            //no code
        }
        public AnnouncePacketMonsterJump(int playerId, int monsterId){
            this.playerId = playerId;
            this.monsterId = monsterId;
        }
    }
}
