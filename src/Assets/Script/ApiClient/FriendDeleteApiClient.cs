/*
 * Sends a friend-delete command to the friend API, serializing the delete packet to JSON as a
 * single packet field; the response is read as a PlayerFriendPacket through BaseApiClient's
 * accessors.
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
	public class FriendDeleteApiClient : BaseApiClient<Gallerex.MonsterDash.Packet.PlayerFriendPacket>
	{
		private const string API_NAME = "friend-api";
		private const string CMD_NAME = "friend-delete";
		
		private string createURL() {
			string url = ApiClientConfig.server + API_NAME ;
			url += "?" + PARAM_CMD + "=" + CMD_NAME ;
			return url;
		}
		
		private Dictionary<string , string> createParam (
			PlayerFriendDeletePacket playerFriendDeletePacket
			) 
		{
			PacketSerializer<PlayerFriendDeletePacket> jsonSerializer = new CommonPacketSerializer<PlayerFriendDeletePacket>();
			// Built with CommonPacketSerializer, the same way the approve client builds its packet
			// field.
			string strPacket = jsonSerializer.SerializeObject ( playerFriendDeletePacket );
			Dictionary<string , string> param = new Dictionary<string , string> () { { PARAM_PACKET , strPacket } };
			return param;
		}
		
		public void Request(
			PlayerFriendDeletePacket playerFriendDeletePacket
			)
		{
			
			string url = createURL ();
			Dictionary<string , string> param = createParam ( playerFriendDeletePacket );
			// Each Request replaces monsterDashApiClient, so polling after a second call sees only
			// that call's response.
			this.monsterDashApiClient = new MonsterDashApiClient<Gallerex.MonsterDash.Packet.PlayerFriendPacket> ( url );
			this.monsterDashApiClient.ApiRequest (param);
		}
	}	
}
