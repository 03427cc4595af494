/*
 * Use count for one gacha id. The deserialization hook does nothing.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerGachaPacket : ApiPacket
    {

        public int gachaId { get; set; }
        public int useCount { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
