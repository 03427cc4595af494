/*
 * Response to opening mail: updated crystals, player data and the mail list.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Models;

namespace Gallerex.MonsterDash.Packet
{
    public class MailOpenResultPacket : ApiPacket
    {
        public MailOpenResultPacket()
        {

        }

        public CrystalEntity crystalEntity { get; set; }
        public PlayerPacket playerPacket { get; set; }
        public List<MailPacket> mailPacketList { get; set; }

        public override void OnDeserialized()
        {
            // Both playerPacket and the mail list must be present, as neither is null-checked;
            // crystalEntity is not visited.
            playerPacket.OnDeserialized();
            mailPacketList.ForEach(mailPacket => mailPacket.OnDeserialized());
        }
    }
}
