/*
 * Sends a medal shop request to shop-api's medal-shop command. The MedalShopRequestPacket is
 * serialized into one PARAM_PACKET entry, and the response is typed as PlayerMedalExtensionPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class MedalShopApiClient : BaseApiClient<PlayerMedalExtensionPacket>
	{
		private const string API_NAME = "shop-api";
		
		private const string CMD_NAME = "medal-shop";
		
		public MedalShopApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server directly followed by shop-api?cmd=medal-shop.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(MedalShopRequestPacket medalShopRequestPacket)
		{
			PacketSerializer<MedalShopRequestPacket> packetSerializer = new CommonPacketSerializer<MedalShopRequestPacket>();
			string paket = packetSerializer.SerializeObject(medalShopRequestPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// A new MonsterDashApiClient is created per call and kept in the inherited field,
		/// replacing any previous instance, before ApiRequest runs with the serialized packet.
		/// </summary>
		public void Request(MedalShopRequestPacket medalShopRequestPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(medalShopRequestPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<PlayerMedalExtensionPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
