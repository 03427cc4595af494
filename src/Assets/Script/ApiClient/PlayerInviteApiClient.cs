/*
 * Sends a friend invitation to system-api's invite command. The PlayerInviteFriendPacket is
 * serialized into the PARAM_PACKET parameter, and the reply is read as
 * PlayerInviteFriendResultPacket.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;

namespace Assets.Script.ApiClient
{	
	public class PlayerInviteApiClient : BaseApiClient<PlayerInviteFriendResultPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "invite";
		
		public PlayerInviteApiClient()
		{
		}
		
		/// <summary>
		/// Concatenation yields ApiClientConfig.server followed by system-api?cmd=invite. Server
		/// must carry any trailing separator because none is inserted here.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}
		
		/// <summary>
		/// A new CommonPacketSerializer is created each time, and its output string is the single
		/// value in the returned dictionary.
		/// </summary>
		private Dictionary<string, string> createParam(PlayerInviteFriendPacket playerInviteFriendPacket)
		{
			PacketSerializer<PlayerInviteFriendPacket> packetSerializer = new CommonPacketSerializer<PlayerInviteFriendPacket>();
			string paket = packetSerializer.SerializeObject(playerInviteFriendPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}
		
		/// <summary>
		/// Each call stores a fresh MonsterDashApiClient in the inherited field before starting the
		/// request.
		/// </summary>
		public void Request(PlayerInviteFriendPacket playerInviteFriendPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(playerInviteFriendPacket);
			
			this.monsterDashApiClient = new MonsterDashApiClient<PlayerInviteFriendResultPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
