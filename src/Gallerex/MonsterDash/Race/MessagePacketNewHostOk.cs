/*
 * Carries a player id tagged NEW_HOST_OK. The factory parses it as a message, but SingleServerMock
 * has no reply for it.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketNewHostOk : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "NEW_HOST_OK";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public MessagePacketNewHostOk()
		{
			
		}

		public MessagePacketNewHostOk(int playerId)
		{
			this.playerId = playerId;
		}

	}

}
