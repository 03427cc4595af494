/*
 * Fetches registration data from regist-api with cmd=regist-data. Request builds the URL and fires
 * a parameterless ApiRequest on a new client typed for PlayerRegistDataPacket, storing it in the
 * inherited member.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// プレイヤー登録
    /// </summary>
    public class PlayerRegistDataApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerRegistDataPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "regist-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "regist-data";

        public PlayerRegistDataApiClient()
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

        public void Request()
        {
            // Unlike RegistApiClient on the same API, nothing is serialized here; the command name
            // in the URL is all that is sent.
            string urlPlayerRegist = createURL();
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerRegistDataPacket>(urlPlayerRegist);
			monsterDashApiClient.ApiRequest();
        }
    }
}
