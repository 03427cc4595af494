/*
 * Carries a player id tagged RACE_READY. SingleServerMock answers it with an
 * AnnouncePacketRaceReady for that same player id.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketRaceReady : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "RACE_READY";
	
		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public MessagePacketRaceReady()
		{
			
		}

		public MessagePacketRaceReady(int playerId)
		{
			this.playerId = playerId;
		}

	}

}
