/*
 * Count for one player rank, with the rank written and read as its enum name. It is a plain class
 * with no hook.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerRankRecordEntity
    {

        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerRankCode rank { get; set; }

        public int count { get; set; }

    }
}
