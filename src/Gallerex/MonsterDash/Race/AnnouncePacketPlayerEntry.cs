/*
 * Announcement for a player entering. It carries the newcomer's PlayerInfoPacket, the full player
 * list, the host and owner player ids, and an rsuid.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketPlayerEntry : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "PLAYER_ENTRY";
        public string type = "PLAYER_ENTRY";
        public PlayerInfoPacket entryPlayerInfoPacket{
            get; set;
        }
        /// <summary>
        /// The whole list is stored as the reference passed in, not copied.
        /// </summary>
        public List<PlayerInfoPacket> allPlayerInfoPacketList{
            get; set;
        }
        public int hostPlayerId{
            get; set;
        }
        /// <summary>
        /// rsuid is an int here. AnnouncePacketShareMultiToken carries rsuid as a string, so
        /// converting between them needs care.
        /// </summary>
        public int rsuid{
            get; set;
        }
        public int ownerPlayerId{
            get; set;
        }
        public AnnouncePacketPlayerEntry(){
            //no code
        }
        public AnnouncePacketPlayerEntry(
            PlayerInfoPacket entryPlayerInfoPacket, List<PlayerInfoPacket> allPlayerInfoPacketList, int hostPlayerId, int rsuid, int ownerPlayerId){
            this.entryPlayerInfoPacket = entryPlayerInfoPacket;
            this.allPlayerInfoPacketList = allPlayerInfoPacketList;
            this.hostPlayerId = hostPlayerId;
            this.rsuid = rsuid;
            this.ownerPlayerId = ownerPlayerId;
        }
    }
}
