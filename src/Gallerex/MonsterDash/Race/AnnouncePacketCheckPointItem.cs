/*
 * Host-only announcement of a checkpoint item. It records who triggered it, the checkpoint by both
 * index and id, the slot used, the player the effect lands on, and a list of target player ids.
 */
using System.Collections.Generic;
using UnityEngine;
using static Gallerex.MonsterDash.Race.CheckPoint;

namespace Gallerex.MonsterDash.Race{
    public class AnnouncePacketCheckPointItem : MonsterDashAnnouncePacket{
        public const string PACKET_NAME = "CHECK_POINT_ITEM";
        public string type = "CHECK_POINT_ITEM";
        public int playerId{
            get; set;
        }
        public int checkPointIndex{
            get; set;
        }
        public int checkPointId{
            get; set;
        }
        public int slotId{
            get; set;
        }
        public int effectTargetPlayerId{
            get; set;
        }
        /// <summary>
        /// The list is stored as the reference passed in, not copied. If the empty constructor is
        /// used and nothing fills it, it stays null.
        /// </summary>
        public List<int> targetPlayerIdList{
            get; set;
        }
        public AnnouncePacketCheckPointItem(){
            //no code
        }
        public AnnouncePacketCheckPointItem(int playerId, int checkPointIndex, int checkPointId, int slotId, int effectTargetPlayerId, List<int> targetPlayerIdList){
            this.playerId = playerId;
            this.checkPointIndex = checkPointIndex;
            this.checkPointId = checkPointId;
            this.slotId = slotId;
            this.effectTargetPlayerId = effectTargetPlayerId;
            this.targetPlayerIdList = targetPlayerIdList;
            // The parameterized path always marks the packet host-only.
            IsHostOnly = true;
        }
    }
}
