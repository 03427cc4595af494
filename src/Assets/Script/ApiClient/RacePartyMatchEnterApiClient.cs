/*
 * Enters a party match through race-api's party-match-enter command. The RacePartyMatchEnterPacket
 * is serialized into one PARAM_PACKET entry and posted through a new MonsterDashApiClient typed to
 * RacePartyMatchEnterResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RacePartyMatchEnterApiClient : BaseApiClient<RacePartyMatchEnterResultPacket>
	{
		private const string API_NAME = "race-api";
		
		private const string COMMAND_RACE_PARTY_MATCH_ENTER = "party-match-enter";
		
		public RacePartyMatchEnterApiClient()
		{
		}
		
		/// <summary>
		/// Concatenation gives ApiClientConfig.server followed by race-api?cmd=party-match-enter,
		/// with no separator added.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + COMMAND_RACE_PARTY_MATCH_ENTER;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RacePartyMatchEnterPacket racePartyMatchEnterPacket)
		{
			PacketSerializer<RacePartyMatchEnterPacket> packetSerializer = new CommonPacketSerializer<RacePartyMatchEnterPacket>();
			string paket = packetSerializer.SerializeObject(racePartyMatchEnterPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The order is fixed: URL, then parameters, then client construction with the URL, then
		/// ApiRequest with the dictionary. A repeated call replaces the instance held in the
		/// inherited field.
		/// </summary>
		public void Request(RacePartyMatchEnterPacket racePartyMatchEnterPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(racePartyMatchEnterPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RacePartyMatchEnterResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
