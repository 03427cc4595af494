/*
 * Asks system-api for migration info about one player. Unlike most clients here, it sends the id
 * as a plain player-id parameter rather than a serialized packet, and reads the reply as
 * DataMigrationInfoPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class DataMigrationInfoApiClient : BaseApiClient<DataMigrationInfoPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "data-migration-info";
		
		public DataMigrationInfoApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}

		public void Request(int playerId)
		{
			// The id is sent in its decimal text form, so 42 becomes "42" and -1 becomes "-1".
			string param1 = playerId.ToString();

			string url = this.createURL();
			Dictionary<string, string> param = new Dictionary<string, string> { { "player-id", param1 } };
			
			this.monsterDashApiClient = new MonsterDashApiClient<DataMigrationInfoPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
