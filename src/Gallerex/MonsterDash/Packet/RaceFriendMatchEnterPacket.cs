using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// フレンドマッチ参加パケット
    /// </summary>
    public class RaceFriendMatchEnterPacket : RequestPacket
    {

        /// <summary>
        /// フレンドマッチコード
        /// </summary>
        /// <value>The friend match code.</value>
        public string friendMatchCode { get; set; }
    }
}
