using Gallerex.Sdk.Api;

namespace Gallerex.MonsterDash.Packet
{
	/*
	 * プレイヤーごとのパーティ情報
	 */
	public class RaceSeriesStartTeamPacket : RequestPacket
	{
		/*
		 * プレイヤーID
		 */
		public int playerId {get; set;}

		/*
		 * パーティID
		 */
		public int teamId {get; set;}

		/*
		 * 助っ人プレイヤーID
		 */
		public int extraMemberPlayerId {get; set;}
	}
}
