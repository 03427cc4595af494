/*
 * Requests the player's extra member data. Request builds player-api?cmd=extramember and sends a
 * parameterless ApiRequest through a new client typed for PlayerExtraMemberResultPacket. No packet
 * or id is sent; the URL alone selects the command.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class PlayerExtraMemberApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerExtraMemberResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "player-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "extramember";

        public PlayerExtraMemberApiClient()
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
            url += "?cmd="+CMD_NAME;
            return url;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request()
        {
            // The client is rebuilt on every call and stored in the inherited member.
            string urlPlayerExtraMember = createURL();
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerExtraMemberResultPacket>(urlPlayerExtraMember);
			monsterDashApiClient.ApiRequest();
        }
    }
}
