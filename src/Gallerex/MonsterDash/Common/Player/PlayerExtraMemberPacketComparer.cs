using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Common.Player {

	/// <summary>
	/// Player Extra Member Packet Comparer:<BR/>
	/// 助っ人をソートする Comparer
	/// </summary>
	public class PlayerExtraMemberPacketComparer : IComparer<PlayerExtraMemberPacket> {

		/// <summary>
		/// ソート種(PlayerSnapshotPacketComparer と同じ値)
		/// </summary>
		public enum MONSTER_SORT_KIND : int {

			/// <summary>属性</summary>
			ATTRIBUTE = 0,
			/// <summary>パッシブスキル</summary>
			PASSIVE_SKILL = 1,
			/// <summary>リーダースキル</summary>
			LEADER_SKILL = 2,
			/// <summary>アクションスキル</summary>
			ACTION_SKILL = 3,
			/// <summary>レア度</summary>
			RARITY = 4,
			/// <summary>スピード</summary>
			SPEED = 5,
			/// <summary>スタミナ</summary>
			STAMINA = 6,
			/// <summary>入手順</summary>
			MUID = 7,
			/// <summary>踏破数</summary>
			DASH_VALUE = 8,

		}

		private PlayerSnapshotPacketComparer snapshotComparer;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sort">ソート種</param>
		/// <param name="desc">降順</param>
		public PlayerExtraMemberPacketComparer(MONSTER_SORT_KIND sort, bool desc) {
			// The cast keeps the numeric value, so both enums must list ATTRIBUTE to DASH_VALUE
			// with the same numbers (0 to 8). Every kind here falls in the range that gives the
			// snapshot comparer a monster comparer.
			this.snapshotComparer = new PlayerSnapshotPacketComparer((PlayerSnapshotPacketComparer.MONSTER_SORT_KIND)sort, desc);
		}

		/// <summary>
		/// 比較：<BR/>
		/// 助っ人のプレイヤー情報で比べる
		/// </summary>
		public int Compare(PlayerExtraMemberPacket packet0, PlayerExtraMemberPacket packet1) {
			// Both helpers and their playerSnapshotPacket must be non-null. Ties are broken by
			// player ID in the snapshot comparer.
			return snapshotComparer.Compare(packet0.playerSnapshotPacket, packet1.playerSnapshotPacket);
		}
	}

}
