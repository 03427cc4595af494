/*
 * Computes fusion gold and experience from the material monsters' master data. Each player monster
 * is looked up by muId, and then its master entry by monsterId, so every muId passed in must be
 * one the player owns.
 */
using System.Collections.Generic;
using UnityEngine;
using Gallerex.MonsterDash.Common.Data;
using Gallerex.MonsterDash.Packet;

namespace Gallerex.MonsterDash.Menu.Monster
{
	/// <summary>
	/// 合成の必要ゴールドと獲得経験値の計算
	/// </summary>
	public static class MonsterUtil
	{
		/// <summary>
		/// 同属性の素材の経験値倍率(MonsterFusionMainMonster の表示と同じ)
		/// </summary>
		private const float SAME_ATTRIBUTE_EXP_RATE = 1.5f;

		/// <summary>
		/// 素材の基本強化経験値の合計(ベースと同属性の素材は1.5倍、切り上げ)
		/// </summary>
		public static int GetFusionMaterialTotalExp(long mainMuId, List<long> materialMuIds)
		{
			MonsterMasterPacket mainMaster = GetMaster(mainMuId);
			int exp = 0;
			foreach (long muId in materialMuIds)
			{
				MonsterMasterPacket material = GetMaster(muId);
				if (material.attributeTypeCode == mainMaster.attributeTypeCode)
				{
					// Example: a same-attribute material with basePowerUpExp 101 gives ceil(151.5)
					// = 152, while a different attribute gives 101.
					exp += Mathf.CeilToInt(material.basePowerUpExp * SAME_ATTRIBUTE_EXP_RATE);
				}
				else
				{
					exp += material.basePowerUpExp;
				}
			}
			return exp;
		}

		/// <summary>
		/// 素材の基本強化ゴールド消費量の合計
		/// </summary>
		public static int GetFusionNeedGold(long mainMuId, List<long> materialMuIds)
		{
			// Sums each material's basePowerUpCost; an empty list costs 0.
			int gold = 0;
			foreach (long muId in materialMuIds)
			{
				gold += GetMaster(muId).basePowerUpCost;
			}
			return gold;
		}

		private static MonsterMasterPacket GetMaster(long muId)
		{
			PlayerMonsterPacket playerMonster = PlayerObject.getInstance().PlayerMonsterDictionary[muId];
			return MasterDataContainer.GetInstance().MonsterMasterDictionary[playerMonster.monsterId];
		}
	}
}
