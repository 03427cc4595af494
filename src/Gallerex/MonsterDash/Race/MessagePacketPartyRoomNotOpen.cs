/*
 * A packet with only its PARTY_ROOM_NOT_OPEN type tag and no data fields, parsed under the message
 * kind.
 */
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketPartyRoomNotOpen : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "PARTY_ROOM_NOT_OPEN";

		public string type = PACKET_NAME; // don't modify

		public MessagePacketPartyRoomNotOpen()
		{
			
		}

	}

}
