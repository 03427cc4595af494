/*
 * Opens a friend match on race-api. The RaceFriendMatchOpenPacket is serialized into a single
 * PARAM_PACKET entry and sent through a new MonsterDashApiClient. That client reads the reply as
 * RaceFriendMatchOpenResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{
	public class RaceFriendMatchOpenApiClient : BaseApiClient<RaceFriendMatchOpenResultPacket>
	{
		private const string API_NAME = "race-api";
		
		private const string COMMAND_RACE_FRIEND_MATCH_OPEN = "friend-match-open";
		
		public RaceFriendMatchOpenApiClient()
		{
		}
		
		/// <summary>
		/// The result is ApiClientConfig.server followed directly by
		/// race-api?cmd=friend-match-open.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + COMMAND_RACE_FRIEND_MATCH_OPEN;
			
			return url;
		}
		
		private Dictionary<string, string> createParam(RaceFriendMatchOpenPacket raceFriendMatchOpenPacket)
		{
			PacketSerializer<RaceFriendMatchOpenPacket> packetSerializer = new CommonPacketSerializer<RaceFriendMatchOpenPacket>();
			string paket = packetSerializer.SerializeObject(raceFriendMatchOpenPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// The URL is built before the client because the constructor takes it. The stored client
		/// is replaced on every call, so only the latest request's instance stays in the field.
		/// </summary>
		public void Request(RaceFriendMatchOpenPacket raceFriendMatchOpenPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(raceFriendMatchOpenPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<RaceFriendMatchOpenResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
