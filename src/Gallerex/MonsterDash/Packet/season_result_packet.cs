/*
 * A season's result: the season number, honor points, sub-rank and bonus honor points.
 */
using UnityEngine;
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{
    public class SeasonResultPacket : ApiPacket
    {
        public SeasonResultPacket()
        {

        }

        public int season { get; set; }       //シーズン数
        public int honorPoint { get; set; }
        /// <summary>
        /// The sub-rank is read as its enum name string.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PlayerSubRankCode playerSubRankCode { get; set; }
        public int bonusHonorPoint { get; set; }
        /// <summary>
        /// No nested packets, so nothing happens after deserialization.
        /// </summary>
        public override void OnDeserialized()
        {

        }
    }
}
