/*
 * Asks race-api for the last entered team, optionally for one race series. Request turns the id
 * into the URL and sends a parameterless ApiRequest through a new client typed for
 * RaceSeriesLastEntryTeamPacket.
 */
using gallerex.coreextension.api;

namespace Assets.Script.ApiClient
{
	public class LastEntryTeamInfoApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.RaceSeriesLastEntryTeamPacket>
	{
		/// <summary>
		/// API名
		/// </summary>
		private const string API_NAME = "race-api";
        
        /// <summary>
        /// CMD名
        /// </summary>
		private const string CMD_NAME = "last-entry-team-info";

		/// <summary>
		/// シリーズレースパラメータ名
		/// </summary>
		private const string RACE_SERIES_ID = "race-series-id";

		public LastEntryTeamInfoApiClient()
			: base()
        {

        }

		/// <summary>
		/// URL生成
		/// </summary>
		/// <returns></returns>
		private string createURL(int raceSeriesId)
		{
			string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;

			//シリーズレースIDが不正でない場合はパラメータに追加
			if (raceSeriesId != -1)
			{
				// Only -1 drops the parameter. For example, 12 gives "&race-series-id=12", while
				// any other negative value such as -2 is still appended as "&race-series-id=-2".
				url = url + "&" + RACE_SERIES_ID + "=" + raceSeriesId.ToString();
			}

			return url;
		}

		/// <summary>
		/// リクエスト
		/// </summary>
		public void Request(int raceSeriesId)
		{
			string urlRace = createURL(raceSeriesId);
			monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.RaceSeriesLastEntryTeamPacket>(urlRace);
			monsterDashApiClient.ApiRequest();
		}

    }
}
