/*
 * Sends the regist command through regist-api with cmd=regist. Request builds the URL and
 * serializes the PlayerRegistPacket to JSON. It sends that JSON under PARAM_PACKET through a new
 * MonsterDashApiClient typed for PlayerRegistResultPacket. PlayerRegistDataApiClient uses the same
 * API with cmd=regist-data but sends no body.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// プレイヤー登録
    /// </summary>
    public class RegistApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerRegistResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "regist-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "regist";

        public RegistApiClient()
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
            // No separator is added after the server prefix, so the prefix must already end with
            // what the path needs before "regist-api".
            url += "?cmd=" + CMD_NAME;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="playerRegistPacket">リクエストパケット</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.PlayerRegistPacket playerRegistPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.PlayerRegistPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.PlayerRegistPacket>();
            string jsonPacket = serializer.SerializeObject(playerRegistPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

        /// <summary>
        /// Request
        /// </summary>
        public void Request(Gallerex.MonsterDash.Packet.PlayerRegistPacket playerRegistPacket)
        {
            string urlPlayerRegist = createURL();
            Dictionary<string, string> param = createParam(playerRegistPacket);
            // The new client replaces the inherited one before ApiRequest is called on it.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerRegistResultPacket>(urlPlayerRegist);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
