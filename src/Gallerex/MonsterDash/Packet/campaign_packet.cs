/*
 * Describes one campaign: its schedule, its type and the text to show.
 */
using UnityEngine;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class CampaignPacket : ApiPacket
    {
        public CampaignPacket()
        {

        }

        public SchedulePacket schedulePacket { get; set; }
        /// <summary>
        /// The converter reads and writes the enum as its name string rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CampaignTypeCode campaignTypeCode { get; set; }
        public string showText { get; set; }

        public override void OnDeserialized()
        {
            // The schedule is not null-checked, so each campaign must carry one.
            schedulePacket.OnDeserialized();
        }
    }
}
