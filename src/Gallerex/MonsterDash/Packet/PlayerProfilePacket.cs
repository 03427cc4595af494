/*
 * Public profile of a player: id, region, account status, name, entry and suspend dates, and an
 * invite code. The hook does nothing.
 */
using System;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public sealed class PlayerProfilePacket : ApiPacket
    {
        public int playerId { get; set; }
        public int region { get; set; }

        /// <summary>
        /// Goes to and from JSON as the enum's name rather than its number, so renaming an enum
        /// member changes which JSON values are accepted.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AccountStatusCode accountStatusCode { get; set; }

        public string playerName { get; set; }
        public DateTime entryDate { get; set; }
        public DateTime suspendDate { get; set; }
        public string inviteCode { get; set; }

        public override void OnDeserialized()
        {
        }
    }
}
