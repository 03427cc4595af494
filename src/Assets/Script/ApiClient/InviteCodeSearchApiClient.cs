/*
 * Searches for a player by invite code through system-api. The InviteCodeSearchPacket is
 * serialized into the PARAM_PACKET parameter, and the reply is typed as PlayerSnapshotPacket
 * rather than a dedicated result packet.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;
using Gallerex.Sdk.JsonDotNet;


namespace Assets.Script.ApiClient
{
	public class InviteCodeSearchApiClient : BaseApiClient<PlayerSnapshotPacket>
	{
		private const string API_NAME = "system-api";
		
		private const string CMD_NAME = "invite-code-search";
		
		public InviteCodeSearchApiClient()
		{
		}
		
		/// <summary>
		/// Concatenation gives ApiClientConfig.server followed by
		/// system-api?cmd=invite-code-search, with no separator added between server and API name.
		/// </summary>
		private string createURL()
		{
			var url = ApiClientConfig.server + API_NAME;
			url += "?cmd=" + CMD_NAME;
			
			return url;
		}

		private Dictionary<string, string> createParam(InviteCodeSearchPacket inviteCodeSearchPacket)
		{
			PacketSerializer<InviteCodeSearchPacket> packetSerializer = new CommonPacketSerializer<InviteCodeSearchPacket>();
			string paket = packetSerializer.SerializeObject(inviteCodeSearchPacket);
			
			Dictionary<string, string> param = new Dictionary<string, string> {
				{PARAM_PACKET, paket}
			};
			return param;
		}

		/// <summary>
		/// Each call builds a fresh MonsterDashApiClient for the URL, stores it in the inherited
		/// field, and starts the request with the single-entry parameter dictionary.
		/// </summary>
		public void Request(InviteCodeSearchPacket inviteCodeSearchPacket)
		{
			string url = this.createURL();
			Dictionary<string, string> param = createParam(inviteCodeSearchPacket);

			this.monsterDashApiClient = new MonsterDashApiClient<PlayerSnapshotPacket>(url);
			this.monsterDashApiClient.ApiRequest(param);
		}
	}
}
