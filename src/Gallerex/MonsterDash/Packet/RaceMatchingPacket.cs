using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// レースマッチングのパケット
    /// </summary>
    public class RaceMatchingPacket : RequestPacket
    {
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId{ get; set; }
    }
}
