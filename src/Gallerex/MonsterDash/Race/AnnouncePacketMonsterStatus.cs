/*
 * Announcement of a monster's status for a player. The status payload has no fixed type.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketMonsterStatus : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "MONSTER_STATUS";
        public string type = "MONSTER_STATUS";
        public int playerId{
            get; set;
        }
        public int monsterId{
            get; set;
        }
        /// <summary>
        /// Declared as object, so its shape is whatever the sender passes in. Receivers must
        /// inspect or convert it themselves after deserialization.
        /// </summary>
        public object monsterStatus{
            get; set;
        }
        public AnnouncePacketMonsterStatus(){
            //no code
        }
        public AnnouncePacketMonsterStatus(int playerId, int monsterId, object monsterStatus){
            this.playerId = playerId;
            this.monsterId = monsterId;
            this.monsterStatus = monsterStatus;
        }
    }
}
