/*
 * Fetches the full master data from its own endpoint. Request builds
 * master-data-api?cmd=master&type=all and runs a parameterless ApiRequest on a new client typed
 * for MasterDataPacket. It yields the same packet type as GameMasterDataApiClient, but from a
 * different API and command.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
    /// <summary>
    /// MasterData取得
    /// </summary>
    public class MasterDataApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.MasterDataPacket>
    {
        /// <summary>
        /// API名
        /// </summary>
        private const string API_NAME = "master-data-api";

        /// <summary>
        /// CMD名
        /// </summary>
        private const string CMD_NAME = "master";

		/// <summary>
		/// TYPE名
		/// </summary>
		private const string PARAM_TYPE = "type";

		/// <summary>
		/// TYPE：全体
		/// </summary>
		private const string TYPE_ALL = "all";

        public MasterDataApiClient()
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
			// TYPE_ALL supplies the value; with a prefix P the URL reads P +
			// "master-data-api?cmd=master&type=all".
			url += "&type=" + TYPE_ALL;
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
