using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// プレイヤー登録パケット
    /// </summary>
    public class PlayerRegistPacket : RequestPacket
    {
        /// <summary>
        /// モンスターＩＤ
        /// </summary>
        /// <value>The monster identifier.</value>
        public int monsterId{ get; set; }
        /// <summary>
        /// アトリビュートタイプ
        /// </summary>
        /// <value>The attribute type code.</value>
        [JsonConverter(typeof(StringEnumConverter))]
        public AttributeTypeCode attributeTypeCode{ get; set; }
        /// <summary>
        /// プレイヤー名
        /// </summary>
        /// <value>The name of the player.</value>
        public string playerName{ get; set; }
    }
}
