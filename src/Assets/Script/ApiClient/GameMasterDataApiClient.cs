/*
 * Requests only the master part of the game data. It hits the same login-api game-data command as
 * GameDataApiClient, but adds type=master and types the client for MasterDataPacket. Request sends
 * nothing besides the URL.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// GameデータのMasterのみ取得
    /// </summary>
    public class GameMasterDataApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MasterDataPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "login-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "game-data";

		/// <summary>
		/// TYPE名
		/// </summary>
		private const string PARAM_TYPE = "type";

        public GameMasterDataApiClient()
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
            // The type value is written literally here; with a server prefix P the full URL is P +
            // "login-api?cmd=game-data&type=master".
            url += "&type=master";
            return url;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request()
        {
            string urlMasterData = createURL();
			monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.MasterDataPacket>(urlMasterData);
			monsterDashApiClient.ApiRequest();
        }
    }
}
