/*
 * Sends the monster-evolution command. Request composes "monster-api?cmd=monster-evolution" after
 * the server prefix and converts the MonsterEvolutionPacket to JSON with the common packet
 * serializer. It hands the single PARAM_PACKET entry to ApiRequest on a new MonsterDashApiClient
 * typed for MonsterEvolutionResultPacket. The fusion, sell and team clients share monster-api, and
 * only the cmd value tells the commands apart.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// モンスター進化
    /// </summary>
    public class MonsterEvolutionApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MonsterEvolutionResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "monster-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "monster-evolution";

        public MonsterEvolutionApiClient()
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
        /// <param name="monsterEvolutionPacket">リクエストパケット</param>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.MonsterEvolutionPacket monsterEvolutionPacket)
        {
            // The serializer's type argument is the request packet type, while the client below is
            // typed for the result packet; the two differ.
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.MonsterEvolutionPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.MonsterEvolutionPacket>();
            string jsonPacket = serializer.SerializeObject(monsterEvolutionPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
            return dic;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="monsterEvolutionPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.MonsterEvolutionPacket monsterEvolutionPacket)
        {
            string urlPlayerRegist = createURL();
            Dictionary<string, string> param = createParam(monsterEvolutionPacket);
            // The new client overwrites the inherited member before ApiRequest runs, so the
            // request goes through this fresh instance.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MonsterEvolutionResultPacket>(urlPlayerRegist);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
