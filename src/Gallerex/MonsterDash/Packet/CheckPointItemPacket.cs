using Gallerex.Sdk.Api;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// チェックポイントアイテムパケット
    /// </summary>
    public class CheckPointItemPacket : ApiPacket
    {
        /// <summary>
        /// チェックポイントＩＤ
        /// </summary>
        /// <value>The check point identifier.</value>
        public int checkPointId{ get; set; }
        /// <summary>
        /// チェックポイントアイテムマスターパケットリスト
        /// </summary>
        /// <value>The check point item master packet list.</value>
        public List<CheckPointItemPiecePacket> checkPointItemPiecePacketList{ get; set; }
        /// <summary>
        /// チェックポイントアイテムマスターパケットマップ
        /// </summary>
        /// <value>The check point item master packet map.</value>
        [JsonIgnore]
        public Dictionary<int,CheckPointItemMasterPacket> checkPointItemMasterPacketMap{ get; set; }


        /// <summary>
        /// Rebuilds the JsonIgnore'd slot map from the piece list and runs each piece's own hook.
        /// The list must be non-null; an empty list yields an empty map.
        /// </summary>
        public override void OnDeserialized ()
        {
            Dictionary<int,CheckPointItemMasterPacket> checkPointItemMasterPacketMap = new Dictionary<int, CheckPointItemMasterPacket> ();
            checkPointItemPiecePacketList.ForEach (
                delegate(CheckPointItemPiecePacket c) {

                    int slotId = c.checkPointItemPacket.slotId;

                    // The first piece for a slotId wins. Later duplicates still get their hook
                    // call but never enter the map.
                    if(!checkPointItemMasterPacketMap.ContainsKey(slotId)){
                        checkPointItemMasterPacketMap.Add (slotId, c.checkPointItemPacket);
                    }

                    c.OnDeserialized ();

                }
            );
            // Published only after the loop, so a throw in a piece hook leaves the previous map in
            // place.
            this.checkPointItemMasterPacketMap = checkPointItemMasterPacketMap;
        }
    }
}
