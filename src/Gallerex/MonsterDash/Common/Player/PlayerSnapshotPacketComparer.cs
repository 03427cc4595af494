/*
 * Orders friend snapshots for list sorting, either by one player field or by the leader monster's
 * fields, and breaks ties by player ID. The sort kind and direction are fixed at construction.
 * Kinds up to DASH_VALUE are handed to a PlayerMonsterPacketComparer built from the same numeric
 * kind, so the two enums must keep matching values. For those kinds, each snapshot's leader data
 * is first copied into a temporary PlayerMonsterPacket so the monster comparer can read it.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Common.Monster;

namespace Gallerex.MonsterDash.Common.Player {

	/// <summary>
	/// Player Snapshot Packet Comparer:<BR/>
	/// フレンド(プレイヤーとリーダーモンスター)をソートする Comparer
	/// </summary>
	public class PlayerSnapshotPacketComparer : IComparer<PlayerSnapshotPacket> {

		/// <summary>
		/// ソート種(ATTRIBUTE～DASH_VALUE は PlayerMonsterPacketComparer と同じ値)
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
			/// <summary>プレイヤーランク</summary>
			PLAYER_RANK = 9,
			/// <summary>最終プレイ日時</summary>
			LAST_PLAY = 10,
			/// <summary>プレイヤーレベル</summary>
			PLAYER_LEVEL = 11,

		}

		private MONSTER_SORT_KIND sort;
		private bool desc;
		private PlayerMonsterPacketComparer monsterComparer;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sort">ソート種</param>
		/// <param name="desc">降順</param>
		public PlayerSnapshotPacketComparer(MONSTER_SORT_KIND sort, bool desc) {
			this.sort = sort;
			this.desc = desc;
			// Only the monster kinds 0 to 8 get a monster comparer. For PLAYER_RANK, LAST_PLAY and
			// PLAYER_LEVEL the field stays null, and Compare never reaches its default branch for
			// them.
			if (sort <= MONSTER_SORT_KIND.DASH_VALUE) {
				this.monsterComparer = new PlayerMonsterPacketComparer((PlayerMonsterPacketComparer.MONSTER_SORT_KIND)sort, desc);
			}
		}

		/// <summary>
		/// 比較：<BR/>
		/// プレイヤーの値、またはリーダーモンスターの値で比べ、等しければプレイヤーIDで並べる
		/// </summary>
		public int Compare(PlayerSnapshotPacket packet0, PlayerSnapshotPacket packet1) {
			int result = 0;
			// The three player kinds are compared directly through compareValue. Every other kind
			// goes to the monster comparer, which was given the same desc flag.
			switch (sort) {
			case MONSTER_SORT_KIND.PLAYER_RANK:
				result = compareValue((int)packet0.playerSubRankCode, (int)packet1.playerSubRankCode);
				break;
			case MONSTER_SORT_KIND.LAST_PLAY:
				result = compareValue(packet0.lastAccessDate, packet1.lastAccessDate);
				break;
			case MONSTER_SORT_KIND.PLAYER_LEVEL:
				result = compareValue(packet0.level, packet1.level);
				break;
			default:
				result = monsterComparer.Compare(toPlayerMonster(packet0), toPlayerMonster(packet1));
				break;
			}
			// The player ID tiebreak is always ascending, whatever desc says, so equal values get
			// the same fixed order in both directions. Example: sorting by level in either
			// direction, two level 30 players with IDs 5 and 9 always come out 5 before 9.
			if (result == 0) {
				result = packet0.playerId.CompareTo(packet1.playerId);
			}
			return result;
		}

		/// <summary>
		/// desc swaps the operands instead of negating the result. Example: levels 10 and 20 with
		/// desc true give 20.CompareTo(10), which is positive, so the level 20 snapshot sorts
		/// first.
		/// </summary>
		private int compareValue<T>(T value0, T value1) where T : System.IComparable<T> {
			return desc ? value1.CompareTo(value0) : value0.CompareTo(value1);
		}

		/// <summary>
		/// リーダーモンスターを所持モンスターとして比べられる形にする
		/// </summary>
		private static PlayerMonsterPacket toPlayerMonster(PlayerSnapshotPacket packet) {
			PlayerMonsterPacket monster = new PlayerMonsterPacket();
			// monsterId stays -1 when the snapshot has no leader monster. Fields that are not
			// copied keep whatever a new PlayerMonsterPacket holds.
			monster.monsterId = -1;
			monster.attributeTypeCode = packet.attributeTypeCode;
			monster.skillId = packet.skillId;
			PlayerMonsterSnapshot snapshot = packet.playerMonsterSnapshot;
			if (snapshot != null) {
				monster.muid = snapshot.muid;
				monster.monsterId = snapshot.monsterId;
				monster.level = snapshot.level;
				monster.speedPowerUp = snapshot.speedPowerUp;
				monster.staminaPowerUp = snapshot.staminaPowerUp;
				monster.dash = snapshot.dash;
			}
			return monster;
		}
	}

}
