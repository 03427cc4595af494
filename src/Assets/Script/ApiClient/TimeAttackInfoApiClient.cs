/*
 * Builds a query-string URL that carries the time attack id and starts a MonsterDashApiClient
 * request for a TimeAttackInfoPacket, passing no parameter dictionary.
 */
using UnityEngine;
using Gallerex.Sdk.Api;
using Gallerex.Sdk.JsonDotNet;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Api;
using Gallerex.MonsterDash.Api.Utility;

namespace Assets.Script.ApiClient
{
	/// <summary>.
	/// 期間限定戦情報取得API
	/// </summary>
	public class TimeAttackInfoApiClient : BaseApiClient<TimeAttackInfoPacket>
	{
		const string API_NAME = "time-attack-api";
		const string CMD_NAME = "info";

		const string PARAM_TIME_ATTACK_ID = "time-attack-id";

		public TimeAttackInfoApiClient()
		{
		}

		private string createURL()
		{
			// Passing null leaves the time-attack-id parameter with an empty value, because string
			// concatenation treats null as empty.
			return createURL(null);
		}

		private string createURL(string strTimeAttackId)
		{
			string url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			url += "&" + PARAM_TIME_ATTACK_ID + "=" + strTimeAttackId;
			return url;
		}

		public void Request(int timeAttackId)
		{
			// The id goes into the URL as its decimal text, e.g. 12 becomes "time-attack-id=12".
			string strTimeAttackId = timeAttackId.ToString();

			// URL生成
			string url = createURL(strTimeAttackId);

			// 通信開始
			monsterDashApiClient = new MonsterDashApiClient<TimeAttackInfoPacket>(url);
			monsterDashApiClient.ApiRequest(null);
		}
	}
}
