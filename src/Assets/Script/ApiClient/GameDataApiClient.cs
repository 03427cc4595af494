/*
 * Fetches game data with no request body: Request builds the login-api URL with cmd=game-data and
 * calls the parameterless ApiRequest on a new MonsterDashApiClient typed for GameDataPacket.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// Gameデータ取得
    /// </summary>
    public class GameDataApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.GameDataPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "login-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "game-data";

        public GameDataApiClient()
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
            string urlMasterData = createURL();
			monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.GameDataPacket>(urlMasterData);
			// No parameter dictionary is passed here, unlike the packet-sending clients; the URL
			// alone identifies the command.
			monsterDashApiClient.ApiRequest();
        }
    }
}
