/*
 * Response with crystal counts and player state. After deserialization only the player packet gets
 * its hook, because CrystalEntity has none.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class MissionResultPacket : ApiPacket
    {

        public CrystalEntity crystalEntity { get; set; }
        public PlayerPacket playerPacket { get; set; }

        public override void OnDeserialized()
        {
            playerPacket.OnDeserialized();
        }
    }
}
