/*
 * Issues the gacha command. Request derives the URL from the configured server prefix plus
 * "gacha-api?cmd=gacha" and turns the GachaPacket into JSON through the common packet serializer.
 * That JSON goes out as the single PARAM_PACKET parameter through a new MonsterDashApiClient typed
 * for GachaResultPacket. URL and parameters are both prepared first, since the client takes the
 * URL in its constructor and the parameters only in ApiRequest.
 */
using System.Collections.Generic;
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// ガチャ
    /// </summary>
    public class GachaApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.GachaResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "gacha-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "gacha";

        public GachaApiClient()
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
        /// <param name="gachaPacket">ガチャパケット</param>
		/// <returns></returns>
        private Dictionary<string, string> createParam(Gallerex.MonsterDash.Packet.GachaPacket gachaPacket)
        {
            // A fresh serializer is created on every call rather than kept in a field.
            Gallerex.Sdk.Api.PacketSerializer<Gallerex.MonsterDash.Packet.GachaPacket> serializer = new Gallerex.Sdk.JsonDotNet.CommonPacketSerializer<Gallerex.MonsterDash.Packet.GachaPacket>();
            string jsonPacket = serializer.SerializeObject(gachaPacket);

            Dictionary<string, string> dic = new Dictionary<string, string>{
                {PARAM_PACKET, jsonPacket}
            };

			return dic;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
        /// <param name="gachaPacket">ガチャパケット</param>
        public void Request(Gallerex.MonsterDash.Packet.GachaPacket gachaPacket)
        {
            string urlPlayerGacha = createURL();
            Dictionary<string, string> param = createParam(gachaPacket);
            // Each call replaces the inherited client, so a second Request overwrites the
            // reference to the first one's client.
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.GachaResultPacket>(urlPlayerGacha);
			monsterDashApiClient.ApiRequest(param);
        }
    }
}
