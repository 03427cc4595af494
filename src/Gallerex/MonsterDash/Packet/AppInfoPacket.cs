/*
 * Carries two version strings from the server; it holds no nested packets, so its deserialization
 * hook is empty.
 */
using Gallerex.MonsterDash.Codes;
using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
    public sealed class AppInfoPacket: ApiPacket
    {        
        //最新バージョン
        public string latestAppVersion { get; set; }
        //最低限必要なバージョン
        public string requireAppVersion { get; set; }

		public override void OnDeserialized(){}

    }
}
