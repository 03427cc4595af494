/*
 * Pairs a medal shop item type, sent as its enum name, with an extension level.
 * PlayerMedalExtensionPacket folds these pairs into a lookup map.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerMedalExtensionLevelPacket : ApiPacket
    {

        public int extensionLevel { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MedalShopItemTypeCode medalShopItemTypeCode { get; set; }

        public override void OnDeserialized()
        {
        }
    }
}
