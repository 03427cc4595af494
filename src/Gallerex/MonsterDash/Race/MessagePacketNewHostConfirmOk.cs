/*
 * Carries a player id tagged NEW_HOST_CONFIRM_OK, and the factory's message-kind switch reads that
 * tag to rebuild this class from JSON.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketNewHostConfirmOk : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "NEW_HOST_CONFIRM_OK";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public MessagePacketNewHostConfirmOk()
		{
			
		}

		public MessagePacketNewHostConfirmOk(int playerId)
		{
			this.playerId = playerId;
		}

	}

}
