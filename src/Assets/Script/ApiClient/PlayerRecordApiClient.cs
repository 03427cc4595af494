/*
 * Fetches player records from player-api with cmd=player-record, either for a given player or
 * without a player id. Both Request overloads build a URL, create a new client typed for
 * PlayerRecordPacket and call the parameterless ApiRequest. They differ only in whether createURL
 * receives an id.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    public class PlayerRecordApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerRecordPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "player-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "player-record";

		/// <summary>
		/// プレイヤーID
		/// </summary>
		private const string PARAM_PLAYER_ID = "player-id";

        public PlayerRecordApiClient()
			: base()
        {

        }

        /// <summary>
        /// URL生成
        /// </summary>
        /// <returns></returns>
        private string createURL()
        {
            // Null is the signal for no player-id parameter, so this overload yields just
            // "...?cmd=player-record".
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
            url += "?cmd="+CMD_NAME;

			if (strPlayerId != null)
			{
				url = url + "&" + PARAM_PLAYER_ID + "=" + strPlayerId;
			}

            return url;
        }

		/// <summary>
		/// リクエスト
		/// </summary>
		/// <param name="playerId">プレイヤーID</param>
        public void Request(int playerId)
        {
            // The int is always converted, so this overload always appends an id; for example 42
            // gives "...?cmd=player-record&player-id=42".
            string strPlayerId = playerId.ToString();
            string urlPlayerExtraMember = createURL(strPlayerId);
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerRecordPacket>(urlPlayerExtraMember);
			monsterDashApiClient.ApiRequest();
        }

        /// <summary>
        /// リクエスト
        /// </summary>
        public void Request()
        {
            string urlPlayerExtraMember = createURL();
            monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerRecordPacket>(urlPlayerExtraMember);
            monsterDashApiClient.ApiRequest();
        }
    }
}
