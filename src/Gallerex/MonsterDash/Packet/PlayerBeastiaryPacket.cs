/*
 * One beastiary entry: a monster id, a total count and a status code. The status goes to and from
 * JSON as its enum name, and the hook does nothing.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerBeastiaryPacket : ApiPacket
    {

        public int monsterId { get; set; }
        public int totalCount { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public MonsterBeastiaryStatusCode monsterBeastiaryStatusCode { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
