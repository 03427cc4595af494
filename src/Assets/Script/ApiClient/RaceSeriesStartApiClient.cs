/*
 * Starts a race series through race-api. The RaceSeriesStartPacket is serialized into one
 * PARAM_PACKET entry, and the response is read as RaceSeriesStartResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceSeriesStartApiClient : BaseApiClient<RaceSeriesStartResultPacket>
	{
		private const string API_NAME = "race-api";
		
		private const string CMD_GACHA = "race-series-start";
		
		public RaceSeriesStartApiClient()
		{
		}
		
		/// <summary>
		/// With CMD_GACHA set to race-series-start, concatenation gives ApiClientConfig.server
		/// followed directly by race-api?cmd=race-series-start.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_GACHA;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RaceSeriesStartPacket raseSeriesStartPacket)
		{
			PacketSerializer<RaceSeriesStartPacket> packetSerializer = new CommonPacketSerializer<RaceSeriesStartPacket>();
			string paket = packetSerializer.SerializeObject(raseSeriesStartPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The URL is built first because the client constructor takes it. Each call replaces the
		/// client instance kept in the inherited field.
		/// </summary>
		public void Request(RaceSeriesStartPacket raseSeriesStartPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raseSeriesStartPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RaceSeriesStartResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
