/*
 * Carries a player id, an index and a muid tagged NPC_FIRST_RUNNER. SingleServerMock answers it
 * with an AnnouncePacketNpcFirstRunner built from the same three values.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketNpcFirstRunner : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "NPC_FIRST_RUNNER";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public int index
		{
			set; get;
		}

		public long muid
		{
			set; get;
		}

		public MessagePacketNpcFirstRunner()
		{
			
		}

		public MessagePacketNpcFirstRunner (int playerId, int index, long muid)
		{
			this.playerId = playerId;
			this.index = index;
			this.muid = muid;
		}

	}

}
