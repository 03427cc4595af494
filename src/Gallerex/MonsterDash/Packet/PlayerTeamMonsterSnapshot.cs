using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤーチームモンスタースナップショットパケット
    /// </summary>
    public class PlayerTeamMonsterSnapshot : PlayerMonsterSnapshot
    {
        /// <summary>
        /// チームメンバーコード
        /// </summary>
        /// <value>The team member code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public TeamMemberCode teamMemberCode { get; set; }
    }
}
