using System.Collections.Generic;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レース終了結果
    /// </summary>
    public class RaceEndResultPacket : ApiPacket
    {
        /// <summary>
        /// レース終了結果詳細パケットリスト
        /// </summary>
        /// <value>The race end result detail packet list.</value>
        public List<RaceEndResultDetailPacket> raceEndResultDetailPacketList{ get; set;}
        /// <summary>
        /// レースシリーズ結果(結果前)エンティティリスト
        /// </summary>
        /// <value>The before race series result entity list.</value>
        public List<RaceSeriesResultEntity> beforeRaceSeriesResultEntityList{ get; set; }
        /// <summary>
        /// レースシリーズ結果(結果後)エンティティリスト
        /// </summary>
        /// <value>The after race series result entity list.</value>
        public List<RaceSeriesResultEntity> afterRaceSeriesResultEntityList{ get; set; }
        /// <summary>
        /// レース終了結果詳細パケットを取得
        /// </summary>
        public RaceEndResultDetailPacket GetRaceEndResultDetailPacket(int playerId){
            // A linear scan that returns the first entry for playerId; a later entry with the same
            // id is never reached. The list must be non-null.
            foreach(RaceEndResultDetailPacket raceEndResultDetailPacket in raceEndResultDetailPacketList){
                if(raceEndResultDetailPacket.playerId == playerId){
                    return raceEndResultDetailPacket;
                }
            }
            // Returns null when the player has no detail entry, so callers must check.
            return null;
        }

        /// <summary>
        /// Only the detail packets take a hook. The before and after series result lists are used
        /// as sent.
        /// </summary>
        public override void OnDeserialized ()
        {
            raceEndResultDetailPacketList.ForEach(
                delegate(RaceEndResultDetailPacket raceEndResultDetailPacket) {
                    raceEndResultDetailPacket.OnDeserialized();
                }
            );
        }
    }
}
