/*
 * Sends the mission-reward command through mission-api. Request builds the URL and createParam
 * serializes the MissionRequestPacket to JSON. Request then passes the one-entry map to ApiRequest
 * on a new MonsterDashApiClient typed for MissionResultPacket.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class MissionRewardApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MissionResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "mission-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "mission-reward";

		public MissionRewardApiClient()
			: base()
        {
        }

		/// <summary>
		/// URL生成
		/// </summary>
		/// <returns></returns>
		private string createURL()
		{
            // No separator is added after the server prefix, so the prefix must end with whatever
            // the path needs before "mission-api".
            string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			return url;
		}

		/// <summary>
		/// リクエストデータ生成
        /// <param name="missionRequestPacket">リクエストパケット</param>
        /// </summary>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.MissionRequestPacket missionRequestPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.MissionRequestPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.MissionRequestPacket>();
            string jsonPacket = serializer.SerializeObject(missionRequestPacket);

            // The only key is the inherited PARAM_PACKET; the mission details exist only inside
            // the JSON string.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

            return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="missionRequestPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.MissionRequestPacket missionRequestPacket)
        {
            string url = createURL();
            Dictionary<string, string> param = createParam(missionRequestPacket);
            // Creating the client here replaces the previous inherited instance, so only the
            // latest request's client stays referenced.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MissionResultPacket>(url);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
