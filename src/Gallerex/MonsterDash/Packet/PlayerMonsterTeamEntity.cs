using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーモンスターチームのエンティティ
    /// </summary>
    public class PlayerMonsterTeamEntity
    {
        /// <summary>
        /// モンスターユニークＩＤ
        /// </summary>
        public long muid;
        /// <summary>
        /// モンスターＩＤ
        /// </summary>
        public int monsterId;

        /// <summary>
        /// チームメンバーコード
        /// </summary>
        /// <value>The team member code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public TeamMemberCode teamMemberCode { get; set; }
    }

}
