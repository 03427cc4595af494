/*
 * Response to a mail delete, carrying a mail list.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Models;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public class MailDeleteResultPacket : ApiPacket
    {
        public MailDeleteResultPacket()
        {

        }

        public List<MailPacket> mailPacketList { get; set; }

        public override void OnDeserialized()
        {
            // The list must be present; an empty list is fine, null throws.
            mailPacketList.ForEach(mailPacket => mailPacket.OnDeserialized());
        }
    }
}
