/*
 * Quantity held of one evolution goods id. Its deserialization hook does nothing.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerEvolutionGoodsPacket : ApiPacket
    {

        public int evolutionGoodsId { get; set; }
        public int numEvolutionGoods { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
