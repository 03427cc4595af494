/*
 * Starts a race through race-api's race-start command. The RaceStartPacket is serialized into the
 * PARAM_PACKET parameter, and the reply is typed as RacePacket rather than a dedicated result
 * packet.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceStartApiClient : BaseApiClient<RacePacket>
	{
		private const string API_NAME = "race-api";
		
		private const string CMD_GACHA = "race-start";
		
		public RaceStartApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server followed by race-api?cmd=race-start, using this
		/// class's CMD_GACHA value.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_GACHA;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RaceStartPacket raceStartPacket)
		{
			PacketSerializer<RaceStartPacket> packetSerializer = new CommonPacketSerializer<RaceStartPacket>();
			string paket = packetSerializer.SerializeObject(raceStartPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call creates a new MonsterDashApiClient for RacePacket and stores it in the
		/// inherited field, replacing any earlier one, before the request starts.
		/// </summary>
		public void Request(RaceStartPacket raceStartPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raceStartPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RacePacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
