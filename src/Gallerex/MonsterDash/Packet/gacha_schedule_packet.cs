/*
 * Describes one gacha on offer: its id, type, display text, payment type and costs, the date range
 * it runs, display options and a use limit. Enum members use StringEnumConverter, so they are read
 * as name strings.
 */
using System;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class GachaSchedulePacket : ApiPacket
    {
        public GachaSchedulePacket()
        {

        }

        public int gachaId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public GachaTypeCode gachaTypeCode { get; set; }

        public string gachaName { get; set; }

        public string gachaText { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentTypeCode paymentTypeCode { get; set; }

        /// <summary>
        /// gachaPoint, crystal and medal are separate fields; the payment type code above sits
        /// beside them.
        /// </summary>
        public int gachaPoint { get; set; }

        public int crystal { get; set; }

        public int medal { get; set; }

        public bool freeDailyGacha { get; set; }

        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }

        public int modelId { get; set; }

        public string detailUrl { get; set; }

        public string detailTitle { get; set; }

        /// <summary>
        /// Only a flag for display; the endDate value is filled in whether or not it is shown.
        /// </summary>
        public bool showEndDate { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public GachaRenderingTypeCode renderingTypeCode { get; set; }

        public int useLimit { get; set; }

        /// <summary>
        /// No nested packets, so nothing to do after deserialization.
        /// </summary>
        public override void OnDeserialized()
        {
        }
    }
}
