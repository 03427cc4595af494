/*
 * Performs the login call: Request builds the login-api URL and fires a parameterless ApiRequest
 * on a new MonsterDashApiClient typed for LoginPacket, storing it in the inherited member.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// ログイン
    /// </summary>
    public class LoginApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.LoginPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "login-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "login";

        public LoginApiClient()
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
            // The command text is written literally here, so the query is always "?cmd=login"
            // whatever CMD_NAME holds.
            url += "?cmd=login";
            return url;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request()
        {
            string urlMasterData = createURL();
			monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.LoginPacket>(urlMasterData);
			monsterDashApiClient.ApiRequest();
        }
    }
}
