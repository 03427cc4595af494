/*
 * Plain holder for a team, slot and monster unit id; create builds one in a single call without
 * checking the values.
 */
namespace Gallerex.MonsterDash.Menu.Monster.Data
{
	/// <summary>
	/// チーム編集で選んだチーム・枠・モンスター
	/// </summary>
	public class MonsterTeamEditData
	{
		public int TeamId { get; set; }
		public int SlotId { get; set; }
		public long MuId { get; set; }

		public static MonsterTeamEditData create(int teamId, int slotId, long muId)
		{
			return new MonsterTeamEditData { TeamId = teamId, SlotId = slotId, MuId = muId };
		}
	}
}
