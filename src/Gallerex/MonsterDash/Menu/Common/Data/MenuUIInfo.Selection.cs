/*
 * Adds to the shared MenuUIInfo the sort order chosen for four monster and friend lists, plus the
 * stage sub-button, gacha and user summary picked on one screen for the next. Each sort kind is a
 * separate enum nested in its own comparer type, so the four values are not interchangeable.
 */
using Gallerex.MonsterDash.Common.Player;
using Gallerex.MonsterDash.Common.Monster;
using Gallerex.MonsterDash.Menu.Friend;
using Gallerex.MonsterDash.Menu.Gacha;
using Gallerex.MonsterDash.Menu.Race.StageSelect;

namespace Gallerex.MonsterDash.Menu.Common.Data
{
	/// <summary>
	/// メニューの画面間で受け渡す情報のうち、並び順と選んだ画面部品
	/// </summary>
	public partial class MenuUIInfo
	{
		public PlayerMonsterPacketComparer.MONSTER_SORT_KIND MonsterSortKind { get; set; }
		public MonsterBeastiaryComparer.MONSTER_SORT_KIND MonsterBeastiarySortKind { get; set; }
		public PlayerExtraMemberPacketComparer.MONSTER_SORT_KIND HelperMonsterSortKind { get; set; }
		public PlayerSnapshotPacketComparer.MONSTER_SORT_KIND FriendSortKind { get; set; }

		public StageSelectSubButtonInfo SelectSubStage { get; set; }
		public GachaInfo SelectedGachaInfo { get; set; }
		public UserInfoSummary SelectedUserInfoSummary { get; set; }
	}
}
