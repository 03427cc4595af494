using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// コースパケット
    /// </summary>
    public class CoursePacket : ApiPacket
    {
        /// <summary>
        /// コース名
        /// </summary>
        /// <value>The name of the course.</value>
        public string courseName{ get; set; }
        /// <summary>
        /// コース文言
        /// </summary>
        /// <value>The course text.</value>
        public string courseText{ get; set; }
        /// <summary>
        /// 背景ＩＤ
        /// </summary>
        /// <value>The background identifier.</value>
        public int backgroundId{ get; set; }
        /// <summary>
        /// 通常ＢＧＭＩＤ
        /// </summary>
        /// <value>The normal bgm identifier.</value>
        public int normalBgmId{ get; set; }
        /// <summary>
        /// エンドＢＧＭＩＤ
        /// </summary>
        /// <value>The end bgm identifier.</value>
        public int endBgmId{ get; set; }
        /// <summary>
        /// コースレイアウトコード
        /// </summary>
        /// <value>The course layout code.</value>
        public CourseLayout courseLayout { get; set;}
        /// <summary>
        /// 地形マスターパケットリスト
        /// </summary>
        /// <value>The landform master packet list.</value>
        public List<LandformMasterPacket> landformMasterPacketList{ get; set; }
        /// <summary>
        /// チェックポイントアイテムパケットリスト
        /// </summary>
        /// <value>The check point item packet list.</value>
        public List<CheckPointItemPacket> checkPointItemPacketList{ get; set; }

        /// <summary>
        /// 地形マスターパケットマップ
        /// </summary>
        /// <value>The landform master packet map.</value>
        [JsonIgnore]
        public Dictionary<int, LandformMasterPacket> landformMasterPacketMap{ get; set; }
        /// <summary>
        /// チェックポイントアイテムパケットマップ
        /// </summary>
        /// <value>The check point item packet map.</value>
        [JsonIgnore]
        public Dictionary<int, CheckPointItemPacket> checkPointItemPacketMap{ get; set; }

        /// <summary>
        /// Rebuilds both JsonIgnore'd maps from their lists and publishes them together at the end.
        /// Both lists must be non-null, and a throw before the end leaves the old maps untouched.
        /// </summary>
        public override void OnDeserialized ()
        {
            Dictionary<int, LandformMasterPacket> landformMasterPacketMap = new Dictionary<int, LandformMasterPacket> ();
            landformMasterPacketList.ForEach(
                delegate(LandformMasterPacket landformMasterPacket) {
                    // Add throws ArgumentException on a repeated landformId. That aborts the hook
                    // before any checkpoint is processed.
                    landformMasterPacketMap.Add(landformMasterPacket.landformId, landformMasterPacket);
                }
            ); 

            Dictionary<int, CheckPointItemPacket> checkPointItemPacketMap = new Dictionary<int, CheckPointItemPacket> ();
            checkPointItemPacketList.ForEach(
                delegate(CheckPointItemPacket checkPointItemPacket) {
                    // The entry is added before the nested hook runs, so a repeated checkPointId
                    // throws before that checkpoint's slot map is built.
                    checkPointItemPacketMap.Add(checkPointItemPacket.checkPointId, checkPointItemPacket);
                    // Each checkpoint builds its own slot map here, so every
                    // checkPointItemPacketMap entry is complete once this hook returns.
                    checkPointItemPacket.OnDeserialized();
                }
            );            

            this.landformMasterPacketMap = landformMasterPacketMap;
            this.checkPointItemPacketMap = checkPointItemPacketMap;
        }

    }
}
