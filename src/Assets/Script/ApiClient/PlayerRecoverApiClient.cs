/*
 * Calls shop-api's shop-stamina-recover command without a request packet and reads the reply as
 * ShopStaminaRecoverPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class PlayerRecoverApiClient : BaseApiClient<ShopStaminaRecoverPacket>
	{
		private const string API_NAME = "shop-api";
		
		private const string CMD_NAME = "shop-stamina-recover";
		
		public PlayerRecoverApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		public void Request()
		{
			string url = this.createURL();
			// ApiRequest receives a null dictionary here. EchoApiClient and SystemDateApiClient
			// call the parameterless overload instead.
			Dictionary<string, string> param = null;

			this.monsterDashApiClient = new MonsterDashApiClient<ShopStaminaRecoverPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
