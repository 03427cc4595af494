/*
 * A player's record in one race series: trophy code, a float race record, and flags for clear,
 * entry and whether the last entry team was saved. The trophy code goes to and from JSON as its
 * enum name, and the hook does nothing.
 */
using Gallerex.Sdk.Api;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Packet
{

    public class PlayerRaceSeriesRecordPacket : ApiPacket
    {

        public int raceSeriesId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public RaceSeriesTrophyCode raceSeriesTrophyCode { get; set; }

        public float raceRecord { get; set; }
        public bool clearFlag { get; set; }
        public bool entryFlag { get; set; }
        public bool isSavedLastEntryTeam { get; set; }

        public override void OnDeserialized()
        {
        }

    }
}
