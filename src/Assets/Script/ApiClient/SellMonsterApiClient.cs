/*
 * Sends the sell-monster command to monster-api. Request builds the URL and serializes the
 * SellMonsterPacket to JSON through the common packet serializer. It passes the single
 * PARAM_PACKET entry to ApiRequest on a new MonsterDashApiClient typed for
 * SellMonsterResultPacket. Which monsters are involved is carried only in the JSON, never in the
 * query string.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// モンスター売却
    /// </summary>
    public class SellMonsterApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.SellMonsterResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "monster-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "sell-monster";

        public SellMonsterApiClient()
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
            // With a prefix P the URL is P + "monster-api?cmd=sell-monster". Only this cmd value
            // tells this command apart from the other commands that share monster-api.
            url += "?cmd=" + CMD_NAME;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="sellMonsterPacket">リクエストパケット</param>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.SellMonsterPacket sellMonsterPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.SellMonsterPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.SellMonsterPacket>();
            string jsonPacket = serializer.SerializeObject(sellMonsterPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };
            return dic;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="sellMonsterPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.SellMonsterPacket sellMonsterPacket)
        {
            string url = createURL();
            Dictionary<string, string> param = createParam(sellMonsterPacket);
            // A new client is created per call and replaces the inherited member's previous value.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.SellMonsterResultPacket>(url);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
