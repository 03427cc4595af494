/*
 * Sends the friend-request command. Request builds the endpoint URL from the configured server
 * prefix and turns the given PlayerFriendRequestPacket into JSON under the inherited PARAM_PACKET
 * key. It then hands both to a freshly created MonsterDashApiClient typed for
 * PlayerFriendResultPacket. The new client replaces whatever the inherited monsterDashApiClient
 * member held, so only the latest request's client stays referenced.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class FriendRequestApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerFriendResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "friend-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "friend-request";

		public FriendRequestApiClient()
			: base()
        {
        }

		/// <summary>
		/// URL生成
		/// </summary>
		/// <returns></returns>
		private string createURL()
		{
            // Nothing is inserted between the server prefix and the API name, so the prefix must
            // already end with any separator the path needs. With a prefix P the result is P +
            // "friend-api?cmd=friend-request".
            string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		/// <summary>
        /// リクエストデータ生成
		/// </summary>
        /// <param name="flayerFriendRequestPacket">リクエストパケット</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.PlayerFriendRequestPacket flayerFriendRequestPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.PlayerFriendRequestPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.PlayerFriendRequestPacket>();
            string jsonPacket = serializer.SerializeObject(flayerFriendRequestPacket);

            // The map holds exactly one entry, the JSON text, so every request field travels
            // inside that string.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
        /// <param name="flayerFriendRequestPacket">リクエストパケット</param>
        /// </summary>
        public void Request(Gallerex.MonsterDash.Packet.PlayerFriendRequestPacket flayerFriendRequestPacket)
        {
            string urlPlayerExtraMember = createURL();
            Dictionary<string, string> param = createParam(flayerFriendRequestPacket);
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerFriendResultPacket>(urlPlayerExtraMember);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
