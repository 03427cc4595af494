/*
 * Counters for one monster id: a total count and a use count. The deserialization hook does
 * nothing.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerMonsterRecordPacket : ApiPacket
    {

        public int monsterId { get; set; }
        public int totalCount { get; set; }
        public int useCount { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
