/*
 * Sends a race return to race-api's race-return command. The RaceReturnPacket is serialized into
 * one PARAM_PACKET entry and posted through a new MonsterDashApiClient that reads
 * RaceReturnResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceReturnApiClient : BaseApiClient<RaceReturnResultPacket>
	{
		private const string API_NAME = "race-api";
		
		private const string CMD_GACHA = "race-return";
		
		public RaceReturnApiClient()
		{
		}
		
		/// <summary>
		/// With CMD_GACHA set to race-return, the result is ApiClientConfig.server followed by
		/// race-api?cmd=race-return.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_GACHA;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RaceReturnPacket raceResultPacket)
		{
			PacketSerializer<RaceReturnPacket> packetSerializer = new CommonPacketSerializer<RaceReturnPacket>();
			string paket = packetSerializer.SerializeObject(raceResultPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call builds the URL and single-entry dictionary first, then creates and stores a
		/// new client, replacing any previous one.
		/// </summary>
		public void Request(RaceReturnPacket raceResultPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raceResultPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RaceReturnResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
