/*
 * Groups a player's profile, team and monster list, the same three objects that the party-entry
 * and party-open packets carry. It derives from no packet class and has no type tag, so the
 * factory never parses it directly.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Race
{
	public class PlayerInfoPacket
	{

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

		public PlayerInfoPacket()
		{
			
		}

		public PlayerInfoPacket(PlayerProfilePacket playerProfilePacket, 
		                          RaceSeriesStartTeamPacket raceSeriesStartTeamPacket,
		                          List<PlayerMonsterPacket> playerMonsterPacketList)
		{

			this.playerProfilePacket = playerProfilePacket;
			this.raceSeriesStartTeamPacket = raceSeriesStartTeamPacket;
			this.playerMonsterPacketList = playerMonsterPacketList;

		}


	}

}
