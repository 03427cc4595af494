/*
 * Sends the team-name-edit command to monster-api, split the same way as TeamEditApiClient.
 * Request serializes the TeamNameEditPacket to JSON itself and wraps it with createParam under
 * PARAM_PACKET. It sends the map through a new MonsterDashApiClient typed for TeamPacket, which
 * replaces any earlier client in the inherited member.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class TeamNameEditApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.TeamPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "monster-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "team-name-edit";

		public TeamNameEditApiClient()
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
            // The map holds one entry, the given JSON string, which is not serialized or checked
            // here.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
			return dic;
		}

        public void Request(Gallerex.MonsterDash.Packet.TeamNameEditPacket teamNameEdit)
        {
            string url = createURL();

            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.TeamNameEditPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.TeamNameEditPacket>();
            string jsonPacket = serializer.SerializeObject(teamNameEdit);

            Dictionary<string, string> param = createParam(jsonPacket);

            // The response type is TeamPacket, matching the class's BaseApiClient argument, not
            // the name-edit request type.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.TeamPacket>(url);
            monsterDashApiClient.ApiRequest(param);
        }
    }
}
