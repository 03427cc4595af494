/*
 * Request packet listing the mail ids to open.
 */
using Gallerex.Sdk.Api;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class MailOpenPacket : RequestPacket
    {
        public MailOpenPacket()
        {

        }

        public List<long> mluidList { get; set; }

    }
}
