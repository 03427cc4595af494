/*
 * Request packet listing the mail ids to delete.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Packet
{
    public class MailDeletePacket : RequestPacket
    {
        public MailDeletePacket()
        {

        }

        /// <summary>
        /// Each id has the same long type as MailPacket.mluid.
        /// </summary>
        public List<long> mluidList { get; set; }

    }
}
