/*
 * Sends an item shop request to shop-api. An ItemShopRequestPacket is serialized into the
 * PARAM_PACKET parameter and posted through a new MonsterDashApiClient, which reads the reply as
 * ItemShopResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class ItemShopApiClient : BaseApiClient<ItemShopResultPacket>
	{
		private const string API_NAME = "shop-api";
		
		private const string CMD_NAME = "item-shop";
		
		public ItemShopApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		/// <summary>
		/// The serializer output becomes the only dictionary value, stored under the inherited
		/// PARAM_PACKET key.
		/// </summary>
		private Dictionary<string, string> createParam(ItemShopRequestPacket itemShopRequestPacket)
		{
			PacketSerializer<ItemShopRequestPacket> packetSerializer = new CommonPacketSerializer<ItemShopRequestPacket>();
			string paket = packetSerializer.SerializeObject(itemShopRequestPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The order is fixed: URL, then parameters, then client construction with the URL, then
		/// ApiRequest with the parameters. A later call replaces the stored client.
		/// </summary>
		public void Request(ItemShopRequestPacket itemShopRequestPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(itemShopRequestPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<ItemShopResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
