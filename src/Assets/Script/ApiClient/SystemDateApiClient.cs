/*
 * Asks system-api for the server date. There is no request body: ApiRequest is called with no
 * arguments, and the reply is read as SystemDatePacket.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class SystemDateApiClient : BaseApiClient<SystemDatePacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "date";
		
		public SystemDateApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}

		/// <summary>
		/// A new client is created on every call, replacing any earlier instance in the inherited
		/// field.
		/// </summary>
		public void Request()
		{
			string url = this.createURL();
			
			this.monsterDashApiClient = new MonsterDashApiClient<SystemDatePacket>(url);
			this.monsterDashApiClient.ApiRequest();
		}
	}
}
