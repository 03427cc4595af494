/*
 * Ends a race series through race-api. The RaceSeriesEndPacket is serialized into the PARAM_PACKET
 * parameter and sent through a fresh MonsterDashApiClient, which reads the reply as
 * RaceSeriesEndResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceSeriesEndApiClient : BaseApiClient<RaceSeriesEndResultPacket>
	{
		private const string API_NAME = "race-api";
		
		/// <summary>
		/// In this class CMD_GACHA carries race-series-end. It has the same name as in the other
		/// race clients but a different value.
		/// </summary>
		private const string CMD_GACHA = "race-series-end";
		
		public RaceSeriesEndApiClient()
		{
		}
		
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_GACHA;
			
			return url;
		}
		
		/// <summary>
		/// The serializer's output string becomes the only dictionary value, under the inherited
		/// PARAM_PACKET key.
		/// </summary>
		private Dictionary<string, string> createParam(RaceSeriesEndPacket raseSeriesEndPacket)
		{
			PacketSerializer<RaceSeriesEndPacket> packetSerializer = new CommonPacketSerializer<RaceSeriesEndPacket>();
			string paket = packetSerializer.SerializeObject(raseSeriesEndPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call stores a new client in the inherited field before ApiRequest runs.
		/// </summary>
		public void Request(RaceSeriesEndPacket raseSeriesEndPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raseSeriesEndPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RaceSeriesEndResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
