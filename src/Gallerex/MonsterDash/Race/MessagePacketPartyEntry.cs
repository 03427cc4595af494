/*
 * Carries a player's party entry, tagged PARTY_ENTRY: race identifiers, a key code, and the
 * player's profile, team and monster list. The factory rebuilds it from JSON under the message
 * kind. SingleServerMock has no reply branch for it and logs an error instead.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Net;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class MessagePacketPartyEntry : MonsterDashMessagePacket
	{
		public const string PACKET_NAME = "PARTY_ENTRY";

		public string type = PACKET_NAME; // don't modify

		public int playerId
		{
			set; get;
		}

		public int stageId
		{
			set; get;
		}

		public int raceSeriesId
		{
			set; get;
		}

		public int raceId
		{
			set; get;
		}

		public int keyCode
		{
			set; get;
		}

		public PlayerProfilePacket playerProfilePacket
		{
			set; get;
		}

		public RaceSeriesStartTeamPacket raceSeriesStartTeamPacket
		{
			set; get;
		}

		public List<PlayerMonsterPacket> playerMonsterPacketList
		{
			set; get;
		}


		/// <summary>
		/// Json.NET calls this parameterless constructor when the factory deserializes the packet,
		/// then fills each property by name.
		/// </summary>
		public MessagePacketPartyEntry()
		{

		}


		// 追加
		public MessagePacketPartyEntry(int playerId, int stageId, int raceSeriesId, int raceId,
										int keyCode, PlayerProfilePacket playerProfilePacket, 
										RaceSeriesStartTeamPacket raceSeriesStartTeamPacket,
										List<PlayerMonsterPacket> playerMonsterPacketList)
		{

			this.playerId = playerId; 
			this.stageId = stageId; 
			this.raceSeriesId = raceSeriesId; 
			this.raceId = raceId; 
			this.keyCode = keyCode; 

			// References are stored as given, so the list stays shared with the caller and is not
			// copied.
			this.playerProfilePacket = playerProfilePacket; 
			this.raceSeriesStartTeamPacket = raceSeriesStartTeamPacket; 
			this.playerMonsterPacketList = playerMonsterPacketList; 

		}

	}

}
