/*
 * Medal shop result wrapping a player medal extension packet, which receives the hook and must not
 * be null.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class MedalShopResultPacket: ApiPacket
    {
        public PlayerMedalExtensionPacket playerMedalExtensionPacket {get; set;}

        public override void OnDeserialized()
        {
            playerMedalExtensionPacket.OnDeserialized();
        }
    }
}
