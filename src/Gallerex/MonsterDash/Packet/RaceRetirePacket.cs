using Gallerex.Sdk.Api;
using Gallerex.Sdk.Http;
using Gallerex.Sdk.Api.Human;

namespace Gallerex.MonsterDash.Packet
{
    /// <summary>
    /// リタイア通知のパケット
    /// </summary>
    public class RaceRetirePacket : RequestPacket 
    {
        /// <summary>
        /// レース戦歴ＩＤ
        /// </summary>
        /// <value>The rsuid.</value>
        public string rsuid { get; set; }
    }
}
