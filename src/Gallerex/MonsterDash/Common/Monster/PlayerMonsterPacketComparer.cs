/*
 * Orders owned monsters by one chosen key, either ascending or descending, and breaks ties by
 * monster ID and then by muid, both always ascending. Keys that need master data (leader skill,
 * action skill, rarity, speed and stamina) use the monster master table captured in the
 * constructor, so a comparer made before a later Initialize keeps using the old table. A missing
 * master entry gives a code of -1, which sorts last, or a stat of 0.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;
using Gallerex.MonsterDash.Common.Data;

namespace Gallerex.MonsterDash.Common.Monster {

	/// <summary>
	/// Player Monster Packet Comparer:<BR/>
	/// 所持モンスターをソートする Comparer
	/// </summary>
	public class PlayerMonsterPacketComparer : IComparer<PlayerMonsterPacket> {

		/// <summary>
		/// モンスターソート種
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
			/// <summary>進化素材(弱い順)</summary>
			EVOLUTION = 9,

		}

		private MONSTER_SORT_KIND sort;
		private bool desc;
		private Dictionary<int, MonsterMasterPacket> monsterMasterDictionary;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sort">ソート種</param>
		/// <param name="desc">降順</param>
		public PlayerMonsterPacketComparer(MONSTER_SORT_KIND sort, bool desc) {
			this.sort = sort;
			this.desc = desc;
			this.monsterMasterDictionary = MasterDataContainer.GetInstance().MonsterMasterDictionary;
		}

		/// <summary>
		/// 比較：<BR/>
		/// ソート種の値で比べ、等しければモンスターID、入手順で並べる
		/// </summary>
		public int Compare(PlayerMonsterPacket packet0, PlayerMonsterPacket packet1) {
			int result = 0;
			switch (sort) {
			case MONSTER_SORT_KIND.ATTRIBUTE:
				result = compareCode((int)packet0.attributeTypeCode, (int)packet1.attributeTypeCode);
				break;
			case MONSTER_SORT_KIND.PASSIVE_SKILL:
				// Passive skill order uses the player packet's own skillId, not a master lookup.
				result = compareCode(packet0.skillId, packet1.skillId);
				break;
			case MONSTER_SORT_KIND.LEADER_SKILL:
				result = compareCode(getLeaderSkillId(packet0), getLeaderSkillId(packet1));
				break;
			case MONSTER_SORT_KIND.ACTION_SKILL:
				result = compareCode(getActionSkillId(packet0), getActionSkillId(packet1));
				break;
			case MONSTER_SORT_KIND.RARITY:
				result = compareCode(getRareCode(packet0), getRareCode(packet1));
				break;
			case MONSTER_SORT_KIND.SPEED:
				result = compareValue(getSpeed(packet0), getSpeed(packet1));
				break;
			case MONSTER_SORT_KIND.STAMINA:
				result = compareValue(getStamina(packet0), getStamina(packet1));
				break;
			case MONSTER_SORT_KIND.MUID:
				result = compareValue(packet0.muid, packet1.muid);
				break;
			case MONSTER_SORT_KIND.DASH_VALUE:
				result = compareValue(packet0.dash, packet1.dash);
				break;
			// Compares level first and then dash, both in the chosen direction.
			case MONSTER_SORT_KIND.EVOLUTION:
				result = compareValue(packet0.level, packet1.level);
				if (result == 0) {
					result = compareValue(packet0.dash, packet1.dash);
				}
				break;
			}
			// Also reached when the sort kind matches no case, so an unknown kind orders only by
			// monster ID and then muid.
			if (result == 0) {
				result = packet0.monsterId.CompareTo(packet1.monsterId);
			}
			if (result == 0) {
				result = packet0.muid.CompareTo(packet1.muid);
			}
			return result;
		}

		/// <summary>
		/// 値比較(desc なら大きい順)
		/// </summary>
		private int compareValue<T>(T value0, T value1) where T : System.IComparable<T> {
			// With desc, comparing 5 with 3 gives a negative result, so 5 comes first.
			return desc ? value1.CompareTo(value0) : value0.CompareTo(value1);
		}

		/// <summary>
		/// コード比較(未設定 -1 は後ろ)
		/// </summary>
		private int compareCode(int code0, int code1) {
			// An unset code of -1 sorts after every set code in either direction; for example, 2
			// comes before -1 both ascending and descending.
			if (code0 == code1) {
				return 0;
			} else if (code0 == -1) {
				return 1;
			} else if (code1 == -1) {
				return -1;
			}
			return compareValue(code0, code1);
		}

		private MonsterMasterPacket getMaster(PlayerMonsterPacket packet) {
			MonsterMasterPacket master;
			monsterMasterDictionary.TryGetValue(packet.monsterId, out master);
			return master;
		}

		private int getLeaderSkillId(PlayerMonsterPacket packet) {
			MonsterMasterPacket master = getMaster(packet);
			return (master != null) ? master.leaderSkillId : -1;
		}

		private int getActionSkillId(PlayerMonsterPacket packet) {
			MonsterMasterPacket master = getMaster(packet);
			return (master != null) ? master.actionSkillId : -1;
		}

		private int getRareCode(PlayerMonsterPacket packet) {
			MonsterMasterPacket master = getMaster(packet);
			return (master != null) ? (int)master.rareCode : -1;
		}

		/// <summary>
		/// スピード(レベルの値 + 強化値)
		/// </summary>
		private float getSpeed(PlayerMonsterPacket packet) {
			MonsterMasterPacket master = getMaster(packet);
			// Level is 1-based, so level 1 reads index 0; a missing master or an out-of-range
			// level gives 0.
			if (master == null || packet.level < 1 || packet.level > master.speedEachLevelList.Count) {
				return 0.0f;
			}
			// For example, level 3 with a list value of 12.5 and a speedPowerUp of 2 gives 14.5.
			return master.speedEachLevelList[packet.level - 1] + packet.speedPowerUp;
		}

		/// <summary>
		/// スタミナ(レベルの値 + 強化値)
		/// </summary>
		private float getStamina(PlayerMonsterPacket packet) {
			MonsterMasterPacket master = getMaster(packet);
			if (master == null || packet.level < 1 || packet.level > master.staminaEachLevelList.Count) {
				return 0.0f;
			}
			// Works like speed: the per-level stamina value plus the player's stamina power-up.
			return master.staminaEachLevelList[packet.level - 1] + packet.staminaPowerUp;
		}
	}

}
