/*
 * Sends a message to echo-api and expects an EchoPacket back. The message travels in the URL query
 * rather than as a packet, so ApiRequest is called with no arguments.
 */
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class EchoApiClient : BaseApiClient<EchoPacket>
	{
		private const string API_NAME = "echo-api";
		
		private const string CMD_NAME = "echo";
		
		private const string PARAM_MESSAGE = "message";
		
		public EchoApiClient()
		{
		}
		
		private string createURL(string message)
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			// For message hi the URL ends in echo-api?cmd=echo&message=hi; the text is joined as
			// given.
			url += "&" + PARAM_MESSAGE + "=" + message;
			
			return url;
		}

		public void Request(string message)
		{
			string url = this.createURL(message);
			
			this.monsterDashApiClient = new MonsterDashApiClient<EchoPacket>(url);
			this.monsterDashApiClient.ApiRequest();
		}
	}
}
