/*
 * Sends a validation request to system-api's validate command. The ValidatePacket is serialized
 * into one PARAM_PACKET entry and posted through a new MonsterDashApiClient, which reads the reply
 * as ValidateResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class ValidateApiClient : BaseApiClient<ValidateResultPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "validate";
		
		public ValidateApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server directly followed by system-api?cmd=validate.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}

		private Dictionary<string, string> createParam(ValidatePacket validatePacket)
		{
			PacketSerializer<ValidatePacket> packetSerializer = new CommonPacketSerializer<ValidatePacket>();
			string paket = packetSerializer.SerializeObject(validatePacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The order is fixed: URL, then parameters, then client construction with the URL, then
		/// ApiRequest. A repeated call replaces the stored client.
		/// </summary>
		public void Request(ValidatePacket validatePacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(validatePacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<ValidateResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}

	}
}
