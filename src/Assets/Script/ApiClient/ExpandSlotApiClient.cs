/*
 * Requests a slot expansion from shop-api's expand-slot command. The ExpandSlotPacket is
 * serialized into one PARAM_PACKET entry and sent through a new MonsterDashApiClient that reads
 * the reply as ExpandSlotResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class ExpandSlotApiClient : BaseApiClient<ExpandSlotResultPacket>
	{
		private const string API_NAME = "shop-api";
		
		private const string CMD_NAME = "expand-slot";
		
		public ExpandSlotApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server followed directly by shop-api?cmd=expand-slot.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(ExpandSlotPacket expandSlotPacket)
		{
			PacketSerializer<ExpandSlotPacket> packetSerializer = new CommonPacketSerializer<ExpandSlotPacket>();
			string paket = packetSerializer.SerializeObject(expandSlotPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The URL and parameters come first because the client constructor needs the URL and
		/// ApiRequest needs the dictionary. Each call replaces the stored client instance.
		/// </summary>
		public void Request(ExpandSlotPacket expandSlotPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(expandSlotPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<ExpandSlotResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
