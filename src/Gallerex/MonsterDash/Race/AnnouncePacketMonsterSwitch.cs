/*
 * Announcement that a player swapped monsters. outMonsterId is the one leaving, inMonsterId the
 * one coming in, and isForced marks a forced swap. Neither constructor sets IsHostOnly.
 */
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketMonsterSwitch : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "MONSTER_SWITCH";
        public string type = "MONSTER_SWITCH";
        public int playerId{
            get; set;
        }
        public int outMonsterId{
            get; set;
        }
        public int inMonsterId{
            get; set;
        }
        public bool isForced{
            get; set;
        }
        public AnnouncePacketMonsterSwitch(){
            //no code
        }
        /// <summary>
        /// All four values are copied in as plain values; nothing is checked, so equal in and out
        /// ids pass through unchanged.
        /// </summary>
        public AnnouncePacketMonsterSwitch(int playerId, int outMonsterId, int inMonsterId, bool isForced){
            this.playerId = playerId;
            this.outMonsterId = outMonsterId;
            this.inMonsterId = inMonsterId;
            this.isForced = isForced;
        }
    }
}
