/*
 * One reward line inside a band. A type code plus a param string holding JSON text, which
 * TimeAttackRewardPacket.OnDeserialized parses according to the code.
 */
using Gallerex.MonsterDash.Codes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// rewardTypeCode travels as the enum's name rather than its number, because of
    /// StringEnumConverter.
    /// </summary>
    public class TimeAttackRewardEntity
    {
        /// <summary>
        /// 報酬タイプコード
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public RewardTypeCode rewardTypeCode { get; set; }

        /// <summary>
        /// パラメータ
        /// </summary>
        public string param { get; set; }
    }
}
