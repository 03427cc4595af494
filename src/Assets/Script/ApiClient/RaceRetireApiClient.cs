/*
 * Sends a race retirement to race-api. The RaceRetirePacket is serialized into the PARAM_PACKET
 * parameter, and the reply is read as a PlayerStatusPacket, the same result type as
 * ExchangeGoldApiClient.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceRetireApiClient : BaseApiClient<PlayerStatusPacket>
	{
		private const string API_NAME = "race-api";
		
		/// <summary>
		/// CMD_GACHA holds race-retire in this class. The name repeats across the race clients with
		/// a different value in each.
		/// </summary>
		private const string CMD_GACHA = "race-retire";
		
		public RaceRetireApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_GACHA;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RaceRetirePacket raceRetirePacke)
		{
			PacketSerializer<RaceRetirePacket> packetSerializer = new CommonPacketSerializer<RaceRetirePacket>();
			string paket = packetSerializer.SerializeObject(raceRetirePacke);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The client is typed to PlayerStatusPacket to match the base class type argument. It
		/// replaces any earlier instance in the field.
		/// </summary>
		public void Request(RaceRetirePacket raceRetirePacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raceRetirePacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<PlayerStatusPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
