/*
 * Count held of one item id. The deserialization hook does nothing.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class PlayerItemPacket : ApiPacket
    {

        public int itemId { get; set; }
        public int numItem { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
