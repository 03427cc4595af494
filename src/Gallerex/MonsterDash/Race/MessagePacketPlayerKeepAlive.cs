/*
 * Carries a player id tagged PLAYER_KEEP_ALIVE. The factory parses it as a message, while
 * SingleServerMock logs it as unknown.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketPlayerKeepAlive : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "PLAYER_KEEP_ALIVE";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public MessagePacketPlayerKeepAlive()
		{
			
		}

		public MessagePacketPlayerKeepAlive(int playerId)
		{
			this.playerId = playerId;
		}

	}

}
