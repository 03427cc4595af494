/*
 * One mail entry: id, read and attachment status, title, body text and delivery time.
 */
using UnityEngine;
using System;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class MailPacket : ApiPacket
    {
        public MailPacket()
        {
        }

        /// <summary>
        /// A public field rather than a property; Newtonsoft.Json maps public fields by default, so
        /// it is still read from the data.
        /// </summary>
        public long mluid;

        [JsonConverter(typeof(StringEnumConverter))]
        public MailStatusCode mailStatusCode { get; set; }

        /// <summary>
        /// The member name speaks of attachment status while its type is MailPresentCode; both
        /// enums are read as name strings.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MailPresentCode mailAttachmentStatusCode { get; set; }

        public string mailTitle { get; set; }

        public string mailtext { get; set; }

        public DateTime deliveryDate { get; set; }

        /// <summary>
        /// Has no nested packets, so nothing happens after deserialization.
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
