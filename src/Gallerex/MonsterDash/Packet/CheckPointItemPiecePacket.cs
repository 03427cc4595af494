using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// チェックポイントアイテムパケット
    /// </summary>
    public class CheckPointItemPiecePacket : ApiPacket
    {
        /// <summary>
        /// チェックポイントアイテムマスターパケット
        /// </summary>
        /// <value>The check point item packet.</value>
        public CheckPointItemMasterPacket checkPointItemPacket{ get;set;}
        /// <summary>
        /// チェックポイントピース出現レートエンティティリスト
        /// </summary>
        /// <value>The check point piece rate entity packet list.</value>
        public List<CheckPointPieceRateEntity> checkPointPieceRateEntityList{ get;set;}
        /// <summary>
        /// チェックポイントピース出現レートエンティティマップ
        /// </summary>
        /// <value>The check point piece rate entity map.</value>
        [JsonIgnore]
        public Dictionary<RaceResultCode,CheckPointPieceRateEntity> checkPointPieceRateEntityMap{ get;set;}


        /// <summary>
        /// Rebuilds the JsonIgnore'd map keyed by race result code. The list must be non-null.
        /// </summary>
        public override void OnDeserialized ()
        {
            // Built directly on the property, so a throw midway leaves a partly filled map behind.
            checkPointPieceRateEntityMap = new Dictionary<RaceResultCode, CheckPointPieceRateEntity> ();

            checkPointPieceRateEntityList.ForEach(
                delegate (CheckPointPieceRateEntity checkPointPieceRateEntity) {
                    // Add throws ArgumentException when two entries share a raceResultCode, so
                    // there is at most one rate per code.
                    checkPointPieceRateEntityMap.Add(checkPointPieceRateEntity.raceResultCode, checkPointPieceRateEntity);
                }
            );    

            checkPointPieceRateEntityMap = checkPointPieceRateEntityMap;
        }
    }
}
