/*
 * Sends the friend-search command. Request builds the URL and createParam serializes the
 * PlayerFriendSearchPacket to JSON. Request then creates a MonsterDashApiClient and calls
 * ApiRequest with the one-entry parameter map. The client is typed for PlayerSnapshotPacket rather
 * than for the search packet type, matching this class's BaseApiClient argument.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class FriendSearchApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerSnapshotPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "friend-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "friend-search";

		public FriendSearchApiClient()
			: base()
        {
        }

		/// <summary>
		/// URL生成
		/// </summary>
		/// <returns></returns>
		private string createURL()
		{
            // The query string holds only the command; any search criteria travel in the JSON
            // packet parameter instead.
            string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		/// <summary>
		/// リクエストデータ生成
        /// <param name="playerFriendSearchPacket">リクエストパケット</param>
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.PlayerFriendSearchPacket playerFriendSearchPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.PlayerFriendSearchPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.PlayerFriendSearchPacket>();
            string jsonPacket = serializer.SerializeObject(playerFriendSearchPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="playerFriendSearchPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.PlayerFriendSearchPacket playerFriendSearchPacket)
        {
            string urlPlayerExtraMember = createURL();
            Dictionary<string, string> param = createParam(playerFriendSearchPacket);
            // A new client is built on each call and stored in the inherited member, replacing any
            // earlier one.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerSnapshotPacket>(urlPlayerExtraMember);
			monsterDashApiClient.ApiRequest(param);

        }
    }
}
