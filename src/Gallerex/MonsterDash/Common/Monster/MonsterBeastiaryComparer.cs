/*
 * Orders MonsterMasterPacket entries for beastiary listings, with the sort key and direction fixed
 * when the comparer is built. Compare dispatches to one static helper per sort kind. The skill,
 * speed and stamina helpers also consult the player's beastiary dictionary, keyed by monster ID,
 * to treat monsters without an entry differently. In the attribute, skill, rarity and ID
 * comparisons, invalid codes, missing entries and -1 values go after valid ones whatever the
 * direction. Ties fall through to attribute order and then to ascending monster ID, so most equal
 * primary keys are settled by a distinct key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Codes;

namespace Gallerex.MonsterDash.Common.Monster {
	
	/// <summary>
	/// Monster Beastiary Comparer:<BR/>
	/// モンスターをソートする Comparer
	/// </summary>
	public class MonsterBeastiaryComparer : IComparer<MonsterMasterPacket> {
		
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
			/// <summary>スピード初期値</summary>
			SPEED = 5,
			/// <summary>スタミナ初期値</summary>
			STAMINA = 6,
			/// <summary>モンスターID</summary>
			MONSTER_ID = 7,
			
		}
		
		/// <summary>
		/// 図鑑無効のID
		/// </summary>
		public const int ID_DISABLE_BEASIARY = -2;
		
		/// <summary>
		/// Chosen at construction; a value outside the enum falls back to attribute order in
		/// Compare.
		/// </summary>
		private MONSTER_SORT_KIND sort;
		/// <summary>
		/// Keyed by monster ID, and whether a key is present decides if a monster counts as
		/// registered. The skill comparisons call ContainsKey on it directly, so it must not be
		/// null for those sort kinds. GetSpeed and GetStamina, by contrast, treat null as empty.
		/// </summary>
		private Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic;
		/// <summary>
		/// True reverses only the primary key of each helper; the fixed tie-breaks keep their own
		/// direction.
		/// </summary>
		private bool desc;
		
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="sort">ソート種</param>
		/// <param name="playerBeasiaryDic">プレイヤーの図鑑情報</param>
		/// <param name="desc">降順</param>
		public MonsterBeastiaryComparer(MONSTER_SORT_KIND sort, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			// Only the dictionary reference is stored, so later changes to that dictionary affect
			// later comparisons.
			this.sort = sort;
			this.playerBeasiaryDic = playerBeasiaryDic;
			this.desc = desc;
		}
		
		/// <summary>
		/// 比較：<BR/>
		/// モンスターの並べ替え
		/// </summary>
		/// <param name="packet0">ELEMENT０</param>
		/// <param name="packet1">ELEMENT１</param>
		/// <returns>value &lt;0 １が上位<BR/>value ==0値が等しい<BR/>value &gt;0 ０が上位</returns>
		public int Compare(MonsterMasterPacket packet0, MonsterMasterPacket packet1) {
			// A negative result puts packet0 first, so the helpers return 1 to push packet0 back
			// and -1 to push packet1 back.
			int result = 0;
			switch (sort) {
			case MONSTER_SORT_KIND.ATTRIBUTE:
				result = compareAttribute(packet0, packet1, desc);
				break;
			case MONSTER_SORT_KIND.PASSIVE_SKILL:
				result = compareMonsterPassiveSkill(packet0, packet1, playerBeasiaryDic, desc);
				break;
			case MONSTER_SORT_KIND.LEADER_SKILL:
				result = compareMonsterLeaderSkill(packet0, packet1, playerBeasiaryDic, desc);
				break;
			case MONSTER_SORT_KIND.ACTION_SKILL:
				result = compareMonsterActionSkill(packet0, packet1, playerBeasiaryDic, desc);
				break;
			case MONSTER_SORT_KIND.RARITY:
				result = compareMonsterRarity(packet0, packet1, desc);
				break;
			case MONSTER_SORT_KIND.SPEED:
				result = compareMonsterSpeed(packet0, packet1, playerBeasiaryDic, desc);
				break;
			case MONSTER_SORT_KIND.STAMINA:
				result = compareMonsterStamina(packet0, packet1, playerBeasiaryDic, desc);
				break;
			case MONSTER_SORT_KIND.MONSTER_ID:
				result = compareMonsterId(packet0, packet1, desc);
				break;
			default:
				result = compareAttribute(packet0, packet1, desc);
				break;
			}
			return result;
		}
		
		
		/// <summary>
		/// 属性比較:<BR/>
		/// モンスターの属性を比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareAttribute(MonsterMasterPacket packet0, MonsterMasterPacket packet1, bool desc) {
			int result = 0;
			// Enum CompareTo compares the underlying values, so attribute order follows the
			// declared code values.
			AttributeTypeCode code0 = packet0.attributeTypeCode;
			AttributeTypeCode code1 = packet1.attributeTypeCode;
			// INVALID goes last in both directions because these early returns ignore desc.
			if (code0 == AttributeTypeCode.INVALID && code1 == AttributeTypeCode.INVALID) {
				return 0;
			} else if (code0 == AttributeTypeCode.INVALID) {
				return 1;
			} else if (code1 == AttributeTypeCode.INVALID) {
				return -1;
			}
			
			if (desc) {
				result = code1.CompareTo(code0);
			} else {
				result = code0.CompareTo(code1);
			}
			if (result == 0) {
				// Ties are broken by ascending monster ID even when desc is true.
				result = compareMonsterId(packet0, packet1, false);
			}
			return result;
		}
		
		/// <summary>
		/// パッシブスキル比較:<BR/>
		/// モンスターのパッシブスキルを比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="playerBeasiaryDic">プレイヤープレイヤー図鑑情報セット(未所持モンスター識別に必要です)</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterPassiveSkill(MonsterMasterPacket packet0, MonsterMasterPacket packet1, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			int result = 0;
			// An unregistered monster gets -2 instead of its real skill ID, and ownership is
			// checked before skill presence. As a result, an unregistered monster sorts after a
			// registered one that has no passive skill (-1).
			int skillId0 = (playerBeasiaryDic.ContainsKey(packet0.monsterId)) ? packet0.skillId : ID_DISABLE_BEASIARY;
			int skillId1 = (playerBeasiaryDic.ContainsKey(packet1.monsterId)) ? packet1.skillId : ID_DISABLE_BEASIARY;
			if (skillId0 == ID_DISABLE_BEASIARY && skillId1 == ID_DISABLE_BEASIARY) {
				return compareMonsterId(packet0, packet1, false); //どちらも未所持
			} else if (skillId0 == ID_DISABLE_BEASIARY) {
				return 1; //先頭の未所持
			} else if (skillId1 == ID_DISABLE_BEASIARY) {
				return -1; //先頭の未所持
			}
			
			if (skillId0 == -1 && skillId1 == -1) {
				return compareMonsterId(packet0, packet1, false); //どちらもパッシブスキルが設定されていない
			} else if (skillId0 == -1) {
				return 1; //先頭のパッシブスキルが設定されていない
			} else if (skillId1 == -1) {
				return -1; //先頭のパッシブスキルが設定されていない
			}
			
			// Subtraction gives the sign of the order; for example skill IDs 3 and 7 give -4
			// ascending (packet0 first) and 4 descending.
			if (desc) {
				result = skillId1 - skillId0;
			} else {
				result = skillId0 - skillId1;
			}
			if (result == 0) {
				result = compareMonsterId(packet0, packet1, false);
			}
			return result;
		}
		
		/// <summary>
		/// リーダースキル比較:<BR/>
		/// モンスターのリーダースキルを比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="playerBeasiaryDic">プレイヤープレイヤー図鑑情報セット(未所持モンスター識別に必要です)</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterLeaderSkill(MonsterMasterPacket packet0, MonsterMasterPacket packet1, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			// Same scheme as the passive-skill comparison: -2 marks an unregistered monster and
			// sorts last. Then -1 for no leader skill sorts next to last, before real leader skill
			// IDs are compared.
			int leaderSkillId0 = (playerBeasiaryDic.ContainsKey(packet0.monsterId)) ? packet0.leaderSkillId : ID_DISABLE_BEASIARY;
			int leaderSkillId1 = (playerBeasiaryDic.ContainsKey(packet1.monsterId)) ? packet1.leaderSkillId : ID_DISABLE_BEASIARY;
			if (leaderSkillId0 == ID_DISABLE_BEASIARY && leaderSkillId1 == ID_DISABLE_BEASIARY) {
				return compareMonsterId(packet0, packet1, false); //どちらも未所持
			} else if (leaderSkillId0 == ID_DISABLE_BEASIARY) {
				return 1; //先頭の未所持
			} else if (leaderSkillId1 == ID_DISABLE_BEASIARY) {
				return -1; //先頭の未所持
			}
			
			if (leaderSkillId0 == -1 && leaderSkillId1 == -1) {
				return compareMonsterId(packet0, packet1, false); //どちらもリーダースキルが設定されていない
			} else if (leaderSkillId0 == -1) {
				return 1; //先頭のリーダースキルが設定されていない
			} else if (leaderSkillId1 == -1) {
				return -1; //先頭のリーダースキルが設定されていない
			}
			
			int result = 0;
			if (desc) {
				result = leaderSkillId1 - leaderSkillId0;
			} else {
				result = leaderSkillId0 - leaderSkillId1;
			}
			if (result == 0) {
				result = compareMonsterId(packet0, packet1, false);
			}
			return result;
		}
		
		/// <summary>
		/// アクションスキル比較:<BR/>
		/// モンスターのアクションスキルを比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="playerBeasiaryDic">プレイヤーの図鑑情報(未所持モンスター識別に必要です)</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterActionSkill(MonsterMasterPacket packet0, MonsterMasterPacket packet1, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			// Same scheme for action skills: unregistered monsters go last, then monsters with no
			// action skill. Members within each of those groups are ordered by ascending ID.
			int actionSkillId0 = (playerBeasiaryDic.ContainsKey(packet0.monsterId)) ? packet0.actionSkillId : ID_DISABLE_BEASIARY;
			int actionSkillId1 = (playerBeasiaryDic.ContainsKey(packet1.monsterId)) ? packet1.actionSkillId : ID_DISABLE_BEASIARY;
			if (actionSkillId0 == ID_DISABLE_BEASIARY && actionSkillId1 == ID_DISABLE_BEASIARY) {
				return compareMonsterId(packet0, packet1, false); //どちらも未所持
			} else if (actionSkillId0 == ID_DISABLE_BEASIARY) {
				return 1; //先頭の未所持
			} else if (actionSkillId1 == ID_DISABLE_BEASIARY) {
				return -1; //先頭の未所持
			}
			
			if (actionSkillId0 == -1 && actionSkillId1 == -1) {
				return compareMonsterId(packet0, packet1, false); //どちらもアクションスキルが設定されていない
			} else if (actionSkillId0 == -1) {
				return 1; //先頭のアクションスキルが設定されていない
			} else if (actionSkillId1 == -1) {
				return -1; //先頭のアクションスキルが設定されていない
			}
			
			int result = 0;
			if (desc) {
				result = actionSkillId1 - actionSkillId0;
			} else {
				result = actionSkillId0 - actionSkillId1;
			}
			if (result == 0) {
				result = compareMonsterId(packet0, packet1, false);
			}
			return result;
		}
		
		/// <summary>
		/// モンスターレアリティ比較:<BR/>
		/// モンスターのレアリティを比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterRarity(MonsterMasterPacket packet0, MonsterMasterPacket packet1, bool desc) {
			RareCode code0 = packet0.rareCode;
			RareCode code1 = packet1.rareCode;
			// An INVALID rarity sorts last regardless of desc.
			if (code0 == RareCode.INVALID && code1 == RareCode.INVALID) {
				return 0; //どちらもレアリティが未設定
			} else if (code0 == RareCode.INVALID) {
				return 1; //先頭のレアリティが未設定
			} else if (code1 == RareCode.INVALID) {
				return -1; //先頭のレアリティが未設定
			}
			
			int result = 0;
			if (desc) {
				result = code1.CompareTo(code0);
			} else {
				result = code0.CompareTo(code1);
			}
			if (result == 0) {
				// Equal rarity falls through to attribute order in the same direction, and from
				// there to ascending ID.
				result = compareAttribute(packet0, packet1, desc);
			}
			return result;
		}
		
		/// <summary>
		/// スピード初期値比較:<BR/>
		/// モンスターのスピード初期値を比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="playerBeasiaryDic">プレイヤーの図鑑情報(未所持モンスターの識別に必要です)</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterSpeed(MonsterMasterPacket packet0, MonsterMasterPacket packet1, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			// Unlike the skill comparisons, monsters without a usable entry are not forced to the
			// end. GetSpeed returns 0 for them, and they are ordered by that value along with the
			// rest.
			float speed0 = GetSpeed(packet0, playerBeasiaryDic);
			float speed1 = GetSpeed(packet1, playerBeasiaryDic);
			
			int result = 0;
			if (desc) {
				result = speed1.CompareTo(speed0);
			} else {
				result = speed0.CompareTo(speed1);
			}
			// Equal speeds, including two unregistered monsters both at 0, are ordered by
			// attribute in the same direction.
			if (result == 0) {
				result = compareAttribute(packet0, packet1, desc);
			}
			return result;
		}
		
		/// <summary>
		/// スピード初期値設定
		/// </summary>
		/// <param name="packet">モンスター</param>
		/// <param name="playerBeasiaryDic">プレイヤー図鑑辞書</param>
		/// <returns>スピード初期値</returns>
		private static float GetSpeed(MonsterMasterPacket packet, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic) {
			float result = 0.0f;
			// Only an entry whose status is EXTRA_MEMBER or APPEAR yields the first-level speed
			// from index 0 of speedEachLevelList. Any other status, a missing entry or a null
			// dictionary gives 0.
			if (playerBeasiaryDic != null && playerBeasiaryDic.ContainsKey(packet.monsterId)) {
				PlayerBeastiaryPacket beasiary = playerBeasiaryDic[packet.monsterId];
				switch (beasiary.monsterBeastiaryStatusCode) {
				case MonsterBeastiaryStatusCode.EXTRA_MEMBER:
				case MonsterBeastiaryStatusCode.APPEAR:
					result = packet.speedEachLevelList[0];
					break;
				default:
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// スタミナ初期値比較:<BR/>
		/// モンスターのスタミナ初期値を比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="playerBeasiaryDic">プレイヤーの図鑑情報(未所持モンスター識別に必要です)</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterStamina(MonsterMasterPacket packet0, MonsterMasterPacket packet1, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic, bool desc) {
			// Mirrors the speed comparison using the value from GetStamina, again falling back to
			// attribute order on ties.
			float stamina0 = GetStamina(packet0, playerBeasiaryDic);
			float stamina1 = GetStamina(packet1, playerBeasiaryDic);
			
			int result = 0;
			if (desc) {
				result = stamina1.CompareTo(stamina0);
			} else {
				result = stamina0.CompareTo(stamina1);
			}
			if (result == 0) {
				result = compareAttribute(packet0, packet1, desc);
			}
			return result;
		}
		
		/// <summary>
		/// スタミナ初期値設定
		/// </summary>
		/// <param name="packet">モンスター</param>
		/// <param name="playerBeasiaryDic">プレイヤー図鑑辞書</param>
		/// <returns>スタミナ初期値</returns>
		private static float GetStamina(MonsterMasterPacket packet, Dictionary<int, PlayerBeastiaryPacket> playerBeasiaryDic) {
			float result = 0.0f;
			// Same rule as GetSpeed: index 0 of staminaEachLevelList for EXTRA_MEMBER or APPEAR
			// entries, and 0 otherwise.
			if (playerBeasiaryDic != null && playerBeasiaryDic.ContainsKey(packet.monsterId)) {
				PlayerBeastiaryPacket beasiary = playerBeasiaryDic[packet.monsterId];
				switch (beasiary.monsterBeastiaryStatusCode) {
				case MonsterBeastiaryStatusCode.EXTRA_MEMBER:
				case MonsterBeastiaryStatusCode.APPEAR:
					result = packet.staminaEachLevelList[0];
					break;
				default:
					break;
				}
			}
			return result;
		}
		
		/// <summary>
		/// スピード限界値比較:<BR/>
		/// モンスターのスピード限界値を比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterSpeedPowerUp(MonsterMasterPacket packet0, MonsterMasterPacket packet1, bool desc) {
			// Compares the power-up limits straight from the packets, with no beastiary lookup and
			// no tie-break, so equal limits return 0.
			float speed0 = packet0.speedPowerUpLimit;
			float speed1 = packet1.speedPowerUpLimit;
			
			if (desc) {
				return speed1.CompareTo(speed0);
			} else {
				return speed0.CompareTo(speed1);
			}
		}
		
		/// <summary>
		/// スタミナ限界値比較:<BR/>
		/// モンスターのスタミナ限界値を比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterStaminaPowerUp(MonsterMasterPacket packet0, MonsterMasterPacket packet1, bool desc) {
			// Stamina counterpart of the speed limit comparison, likewise with no lookup and no
			// tie-break.
			float stamina0 = packet0.staminaPowerUpLimit;
			float stamina1 = packet1.staminaPowerUpLimit;
			
			if (desc) {
				return stamina1.CompareTo(stamina0);
			} else {
				return stamina0.CompareTo(stamina1);
			}
		}
		
		/// <summary>
		/// モンスターID比較:<BR/>
		/// モンスターIDを比較する
		/// </summary>
		/// <param name="packet0">モンスター情報0</param>
		/// <param name="packet1">モンスター情報1</param>
		/// <param name="desc">降順ならtrue。</param>
		/// <returns>比較値を返却する。</returns>
		private static int compareMonsterId(MonsterMasterPacket packet0, MonsterMasterPacket packet1, bool desc) {
			int monsterId0 = packet0.monsterId;
			int monsterId1 = packet1.monsterId;
			// A -1 ID sorts last in both directions.
			if (monsterId0 == -1 && monsterId1 == -1) {
				return 0; //モンスターＩＤは未設定
			} else if(monsterId0 == -1) {
				return 1; //先頭のモンスターＩＤは未設定
			} else if(monsterId1 == -1) {
				return -1; //先頭のモンスターＩＤは未設定
			}
			
			int result = 0;
			if (desc) {
				// The difference of the IDs gives the order; for example IDs 12 and 5 ascending
				// give 7, placing packet1 (ID 5) first.
				result = monsterId1 - monsterId0;
			} else {
				result = monsterId0 - monsterId1;
			}
			return result;
		}
	}
	
}
