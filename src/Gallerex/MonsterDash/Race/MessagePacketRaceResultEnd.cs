/*
 * Carries a player id tagged RACE_RESULT_END. SingleServerMock replies with an
 * AnnouncePacketRaceResultEnd built from the same player id.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketRaceResultEnd : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "RACE_RESULT_END";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public MessagePacketRaceResultEnd()
		{
			
		}

		public MessagePacketRaceResultEnd(int playerId)
		{
			this.playerId = playerId;
		}

	}

}
