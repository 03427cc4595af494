/*
 * Requests race matching from race-api. A RaceMatchingPacket is serialized into the PARAM_PACKET
 * parameter, and the response is read as RaceMatchingResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceMatchingApiClient : BaseApiClient<RaceMatchingResultPacket>
	{
		private const string API_NAME = "race-api";
		
		/// <summary>
		/// The command string is race-matching; the constant is referenced by this exact name in
		/// createURL.
		/// </summary>
		private const string COMMAND_RACE_MATCIHNG = "race-matching";
		
		public RaceMatchingApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + COMMAND_RACE_MATCIHNG;
			
			return url;
		}
		
		/// <summary>
		/// The dictionary holds exactly one entry: the serializer's output under the inherited
		/// PARAM_PACKET key.
		/// </summary>
		private Dictionary<string, string> createParam(RaceMatchingPacket raceMatchingPacket)
		{
			PacketSerializer<RaceMatchingPacket> packetSerializer = new CommonPacketSerializer<RaceMatchingPacket>();
			string paket = packetSerializer.SerializeObject(raceMatchingPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call creates and stores a new MonsterDashApiClient, then starts the request with
		/// the parameters.
		/// </summary>
		public void Request(RaceMatchingPacket raceMatchingPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raceMatchingPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RaceMatchingResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
