using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// フレンドマッチ開催パケット
    /// </summary>
    public class RaceFriendMatchOpenPacket : RequestPacket
    {
        /// <summary>
        /// レースシリーズＩＤ
        /// </summary>
        /// <value>The race series identifier.</value>
        public int raceSeriesId{ get; set; }
    }
}
