/*
 * Sends a friend-approve command to the friend API: the approve packet is serialized to JSON and
 * sent as one packet field, and the response is parsed as a PlayerFriendResultPacket read through
 * BaseApiClient's accessors.
 */
using System.Collections.Generic;

using Gallerex.Sdk.NguiEx;
using Gallerex.Sdk.JsonDotNet;

using Newtonsoft.Json;
using Gallerex.Sdk.Accessor;
using Gallerex.Sdk.Communicate;
using Gallerex.Sdk.Api;
using Gallerex.MonsterDash.Packet;

namespace Assets.Script.ApiClient
{
	public class FriendApproveApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerFriendResultPacket>
	{
		private const string API_NAME = "friend-api";
		private const string CMD_NAME = "friend-approve";
		
		private string createURL() {
			string url = ApiClientConfig.server + API_NAME ;
			url += "?" + PARAM_CMD + "=" + CMD_NAME ;
			return url;
		}
		
		private Dictionary<string , string> createParam (
			PlayerFriendApprovePacket playerFriendApprovePacket
			) 
		{
			PacketSerializer<PlayerFriendApprovePacket> jsonSerializer = new CommonPacketSerializer<PlayerFriendApprovePacket>();
			// The whole packet travels as one JSON string under the packet key rather than as
			// separate fields.
			string strPacket = jsonSerializer.SerializeObject ( playerFriendApprovePacket );
			Dictionary<string , string> param = new Dictionary<string , string> () { { PARAM_PACKET , strPacket } };
			return param;
		}
		
		public void Request(
			PlayerFriendApprovePacket playerFriendApprovePacket
			)
		{
			
			string url = createURL ();
			Dictionary<string , string> param = createParam ( playerFriendApprovePacket );
			// A new underlying client is created on each Request, replacing any earlier one, so
			// status and results refer to the latest call.
			this.monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerFriendResultPacket> ( url );
			this.monsterDashApiClient.ApiRequest (param);
		}
	}	
}
