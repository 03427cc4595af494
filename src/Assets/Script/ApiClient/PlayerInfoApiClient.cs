/*
 * Fetches player information from player-api with cmd=info. Request builds the URL through the
 * parameterless createURL and issues a parameterless ApiRequest on a new client typed for
 * PlayerInfoResultPacket.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// プレイヤー情報取得
    /// </summary>
    public class PlayerInfoApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerInfoResultPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "player-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "info";

		/// <summary>
		/// プレイヤーID
		/// </summary>
		private const string PARAM_PLAYER_ID = "player-id";

        public PlayerInfoApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            // Passing null makes the overload below skip the player-id parameter, so this URL
            // never names a player.
            return createURL(null);
        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <param name="strPlayerId"></param>
        /// <returns></returns>
        private string createURL(string strPlayerId)
        {
            string url = ApiClientConfig.server + API_NAME;
            url += "?cmd=" + CMD_NAME;

            // A non-null id is appended as given, for example "7" yields "&player-id=7". The text
            // is not escaped, so it must already be valid in a query string.
            if (strPlayerId != null)
            {
                url = url + "&" + PARAM_PLAYER_ID + "=" + strPlayerId;
            }

            return url;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
        public void Request()
        {
            string urlPlayerExtraMember = createURL();
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerInfoResultPacket>(urlPlayerExtraMember);
			monsterDashApiClient.ApiRequest();
        }
    }
}
