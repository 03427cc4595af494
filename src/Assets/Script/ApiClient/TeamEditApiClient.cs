/*
 * Sends the AllTeamEditPacket through monster-api with cmd=team-edit. Unlike most of these
 * clients, Request serializes the packet itself, and createParam only wraps the finished JSON
 * string under PARAM_PACKET. The map then goes to ApiRequest on a new MonsterDashApiClient typed
 * for AllTeamPacket.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class TeamEditApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.AllTeamPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "monster-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "team-edit";

		public TeamEditApiClient()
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
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		/// <summary>
        /// リクエストデータ生成
		/// </summary>
		/// <returns></returns>
        private Dictionary<string, string> createParam(string jsonPacket)
        {
            // The JSON string is stored exactly as given; this method neither serializes nor
            // checks it.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
			return dic;
		}

        /// <summary>
        /// すべてのパーティを編集のリクエスト
        /// </summary>
        public void Request(Gallerex.MonsterDash.Packet.AllTeamEditPacket allTeamEditPacket)
        {
            string url = createURL();

            // Serialization must happen before createParam is called, because createParam expects
            // finished JSON text rather than a packet.
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.AllTeamEditPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.AllTeamEditPacket>();
            string jsonPacket = serializer.SerializeObject(allTeamEditPacket);

            Dictionary<string, string> param = createParam(jsonPacket);

            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.AllTeamPacket>(url);
            monsterDashApiClient.ApiRequest(param);
        }
    }
}
