/*
 * Response to a fusion, holding a special-fusion flag, updated player state and the resulting main
 * monster. Both nested packets get the hook, and both must be present.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class MonsterFusionResultPacket : ApiPacket
    {
        public bool isSpecialFusion { get; set; }
        public PlayerPacket playerPacket { get; set; }
        public PlayerMonsterPacket mainMonsterPacket { get; set; }

        public override void OnDeserialized()
        {
            playerPacket.OnDeserialized();
            mainMonsterPacket.OnDeserialized();
        }
    }
}
