/*
 * Sends the monster-fusion command. Request builds the monster-api URL with cmd=monster-fusion,
 * and createParam serializes the MonsterFusionPacket to JSON. Request then calls ApiRequest with
 * that one-entry map on a newly built MonsterDashApiClient typed for MonsterFusionResultPacket.
 * Which monsters are fused is not visible in the URL; it rides only in the JSON packet.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// モンスター合成
    /// </summary>
    public class MonsterFusionApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MonsterFusionResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "monster-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "monster-fusion";

        public MonsterFusionApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            // With a server prefix P the URL is P + "monster-api?cmd=monster-fusion"; no
            // parameters are added to the query string.
            string url = ApiClientConfig.server + API_NAME;
            url += "?cmd=" + CMD_NAME;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="monsterFusionPacket">リクエストパケット</param>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.MonsterFusionPacket monsterFusionPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.MonsterFusionPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.MonsterFusionPacket>();
            string jsonPacket = serializer.SerializeObject(monsterFusionPacket);

            // A fresh one-key dictionary is built on each call, keyed by the inherited
            // PARAM_PACKET constant.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
            return dic;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="monsterFusionPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.MonsterFusionPacket monsterFusionPacket)
        {
            string urlPlayerRegist = createURL();
            Dictionary<string, string> param = createParam(monsterFusionPacket);
            // Each call swaps in a new client, discarding the reference to the previous one.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MonsterFusionResultPacket>(urlPlayerRegist);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
