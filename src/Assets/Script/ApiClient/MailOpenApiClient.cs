/*
 * Sends the mail-open command. Request joins the server prefix with "mail-api?cmd=mail-open" and
 * wraps the JSON form of the MailOpenPacket in a one-entry map keyed by PARAM_PACKET. It sends
 * that map through a new MonsterDashApiClient typed for MailOpenResultPacket, which replaces any
 * client the inherited member held.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// メールを開く
    /// </summary>
    public class MailOpenApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MailOpenResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "mail-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_GACHA = "mail-open";

        public MailOpenApiClient()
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
            // The constant is named CMD_GACHA but its value is "mail-open", which is the command
            // actually sent.
            url += "?cmd=" + CMD_GACHA;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="mailOpenPacket">リクエストパケット</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.MailOpenPacket mailOpenPacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.MailOpenPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.MailOpenPacket>();
            string jsonPacket = serializer.SerializeObject(mailOpenPacket);

            // A new dictionary is built per call, so the map handed to ApiRequest is never shared
            // between requests and always has exactly one key.
            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="mailOpenPacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.MailOpenPacket mailOpenPacket)
        {
            string urlMailOepn = createURL();
            Dictionary<string, string> param = createParam(mailOpenPacket);
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MailOpenResultPacket>(urlMailOepn);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
