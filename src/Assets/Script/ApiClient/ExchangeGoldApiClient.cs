/*
 * Requests a gold exchange from shop-api. An ExchangeGoldPacket is serialized into the
 * PARAM_PACKET parameter, and the reply is read as a PlayerStatusPacket, the same result type
 * RaceRetireApiClient uses.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class ExchangeGoldApiClient : BaseApiClient<PlayerStatusPacket>
	{
		private const string API_NAME = "shop-api";
		
		private const string CMD_NAME = "exchange-gold";
		
		public ExchangeGoldApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		/// <summary>
		/// A new CommonPacketSerializer is made on each call, and its output string is the
		/// dictionary's only value.
		/// </summary>
		private Dictionary<string, string> createParam(ExchangeGoldPacket exchangeGoldPacket)
		{
			PacketSerializer<ExchangeGoldPacket> packetSerializer = new CommonPacketSerializer<ExchangeGoldPacket>();
			string paket = packetSerializer.SerializeObject(exchangeGoldPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		public void Request(ExchangeGoldPacket exchangeGoldPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(exchangeGoldPacket);
			
			// The client is typed to PlayerStatusPacket, matching the base class's type argument,
			// and replaces any instance left by an earlier Request.
			this.monsterDashApiClient = new MonsterDashApiClient<PlayerStatusPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
