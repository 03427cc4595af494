/*
 * Opens a party match through race-api's party-match-open command. The RacePartyMatchOpenPacket is
 * serialized into one PARAM_PACKET entry, and the reply is read as RacePartyMatchOpenResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RacePartyMatchOpenApiClient : BaseApiClient<RacePartyMatchOpenResultPacket>
	{
		private const string API_NAME = "race-api";
		
		private const string COMMAND_RACE_PARTY_MATCH_OPEN = "party-match-open";
		
		public RacePartyMatchOpenApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server followed directly by race-api?cmd=party-match-open.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + COMMAND_RACE_PARTY_MATCH_OPEN;
			
			return url;
		}
		
		/// <summary>
		/// A new CommonPacketSerializer is made per call, and its output is the dictionary's only
		/// value.
		/// </summary>
		private Dictionary<string, string> createParam(RacePartyMatchOpenPacket racePartyMatchOpenPacket)
		{
			PacketSerializer<RacePartyMatchOpenPacket> packetSerializer = new CommonPacketSerializer<RacePartyMatchOpenPacket>();
			string paket = packetSerializer.SerializeObject(racePartyMatchOpenPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call stores a fresh MonsterDashApiClient in the inherited field, replacing any
		/// earlier instance, before the request starts.
		/// </summary>
		public void Request(RacePartyMatchOpenPacket racePartyMatchOpenPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(racePartyMatchOpenPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RacePartyMatchOpenResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
