/*
 * Sends the mail-delete command. Request builds the mail-api URL with cmd=mail-delete and
 * serializes the MailDeletePacket into JSON under PARAM_PACKET. It passes that map to ApiRequest
 * on a newly created MonsterDashApiClient typed for MailDeleteResultPacket. Which mails are
 * affected is carried entirely inside the packet, since the URL holds only the command.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// メール削除
    /// </summary>
    public class MailDeleteApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MailDeleteResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "mail-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_GACHA = "mail-delete";

        public MailDeleteApiClient()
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
            // CMD_GACHA holds "mail-delete" in this class, so the query becomes
            // "?cmd=mail-delete".
            url += "?cmd=" + CMD_GACHA;
            return url;
        }

		/// <summary>
		/// リクエストデータ生成
		/// </summary>
        /// <param name="mailDeletePacket">リクエストパケット</param>
		/// <returns></returns>
		private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.MailDeletePacket mailDeletePacket)
        {
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.MailDeletePacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.MailDeletePacket>();
            string jsonPacket = serializer.SerializeObject(mailDeletePacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="mailDeletePacket">リクエストパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.MailDeletePacket mailDeletePacket)
        {
            // URL and parameters are prepared before the client is created because the client
            // takes the URL in its constructor and receives the parameters only in ApiRequest.
            string urlMailDelete = createURL();
            Dictionary<string, string> param = createParam(mailDeletePacket);
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MailDeleteResultPacket>(urlMailDelete);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
