using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// ProtocolModelのクラスと整合性を取る必要があるクラス
    /// ProtocolModel からJsonに変換するクラスなので、小文字から始まることがあります。
    /// </summary>
    public class TimeAttackRankingPacket
    {
     

        ///<summary>
        /// Ranking Order
        /// </summary>
        public int rankOrder { get; set; }
        
        /// <summary>
        /// Ranking
        /// </summary>
        public int rank { get; set; }

        /// <summary>
        /// Old Ranking
        /// </summary>
        public int oldRank { get; set; }

        /// <summary>
        /// Player Id
        /// </summary>
        public int playerId { get; set; }

        /// <summary>
        /// Player Name
        /// </summary>
        public string playerName { get; set; }

        /// <summary>
        /// Race Record
        /// </summary>
        public float raceSeriesRecord { get; set; }

        /// <summary>
        /// Team member
        /// </summary>
        public string teamMember { get; set; }

        /// <summary>
        /// PlayerTeam
        /// </summary>
        [JsonIgnore]
        public PlayerTeamEntity playerTeamEntity { get; set; }

        /// <summary>
        /// deserialize 後に実行される関数
        /// </summary>
        public void OnDeserialized()
        {
            // teamMember arrives as a JSON string nested inside the JSON, so it is parsed a second
            // time into playerTeamEntity, which JsonIgnore keeps out of the outer mapping. This
            // class is not an ApiPacket, so its owner must call this hook. A null teamMember makes
            // DeserializeObject throw.
            playerTeamEntity = JsonConvert.DeserializeObject<PlayerTeamEntity>(teamMember);
        }
    }
}
