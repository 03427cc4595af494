/*
 * One extra member: friend points, a type code and a player snapshot. The type code goes to and
 * from JSON as its enum name. The hook is passed on to the snapshot, which must be present.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerExtraMemberPacket : ApiPacket
    {

        public int friendPoint { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ExtraMemberTypeCode extraMemberTypeCode { get; set; }

        public PlayerSnapshotPacket playerSnapshotPacket { get; set; }

        public override void OnDeserialized()
        {
            this.playerSnapshotPacket.OnDeserialized();
        }

    }
}
