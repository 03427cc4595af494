/*
 * Sends the friend-match-enter command to race-api. Request builds the URL from
 * COMMAND_RACE_FRIEND_MATCH_ENTER and serializes the RaceFriendMatchEnterPacket to JSON. It passes
 * the one-entry map to ApiRequest on a new MonsterDashApiClient typed for
 * RaceFriendMatchEnterResultPacket. Any entry details travel only inside the packet, since the URL
 * carries just the command.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// フレンド対戦エントリー
    /// </summary>
    public class RaceFriendMatchEnterApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.RaceFriendMatchEnterResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "race-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string COMMAND_RACE_FRIEND_MATCH_ENTER = "friend-match-enter";

        public RaceFriendMatchEnterApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            string url = ApiClientConfig.server + API_NAME;
            // With a server prefix P this gives P + "race-api?cmd=friend-match-enter"; nothing is
            // inserted between P and the API name.
            url += "?cmd=" + COMMAND_RACE_FRIEND_MATCH_ENTER;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.RaceFriendMatchEnterPacket raceFriendMatchEnterPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.RaceFriendMatchEnterPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.RaceFriendMatchEnterPacket>();
            string jsonPacket = serializer.SerializeObject(raceFriendMatchEnterPacket);

            // The map holds one key, the inherited PARAM_PACKET, mapped to the JSON text.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request(Gallerex.MonsterDash.Packet.RaceFriendMatchEnterPacket raceFriendMatchEnterPacket)
        {
            string urlRaceEnd = createURL();
            Dictionary<string, string> param = createParam(raceFriendMatchEnterPacket);
            // The local is named urlRaceEnd but holds the friend-match-enter URL built just above.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.RaceFriendMatchEnterResultPacket>(urlRaceEnd);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
