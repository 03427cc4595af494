/*
 * Response to an evolution, holding updated player state, the evolved main monster and optional
 * beastiary entries. OnDeserialized passes the hook to each part in turn.
 */
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{

    public class MonsterEvolutionResultPacket : ApiPacket
    {

        public PlayerPacket playerPacket { get; set; }
        public PlayerMonsterPacket mainMonsterPacket { get; set; }
        public AllPlayerBeastiaryPacket allPlayerBeastiaryPacket { get; set; }

        public override void OnDeserialized()
        {
            playerPacket.OnDeserialized();
            mainMonsterPacket.OnDeserialized();
            // The beastiary part may be absent, so it is processed only when present. The player
            // and main monster packets are required.
            if (allPlayerBeastiaryPacket != null)
            {
                allPlayerBeastiaryPacket.OnDeserialized();
            }
        }
    }
}
