/*
 * Derives a skill's cooldown from its level and master data, with a separate fixed value once the
 * level reaches the maximum.
 */
using UnityEngine;

using Gallerex.MonsterDash.Packet;
using Gallerex.MonsterDash.Race;

public static class ActionSkillUtil
{
	/**
	 * params : actionSkillLevel, 今のActionSkillのレベル
	 * params : actionSkillMasterPacket, ActionSkillのマスターの情報
	 */
	public static float GetMaxCoolDownTime(int actionSkillLevel, ActionSkillMasterPacket actionSkillMasterPacket)
	{
		var actionSkillLevelBonus = actionSkillMasterPacket.levelCoolDownTimeBonus;
		var coolDownTime = actionSkillMasterPacket.coolDownTime;
		var maxLevel = actionSkillMasterPacket.maxLevel;
		var maxLevelBonus = coolDownTime - actionSkillMasterPacket.maxLevelCoolDownTimeBonus;

		var bonus = (actionSkillLevel > 1) ? actionSkillLevelBonus * (actionSkillLevel - 1) : 0;
		// E.g. coolDownTime 30, per-level bonus 2, maxLevel 5, maxLevelCoolDownTimeBonus 12: level
		// 3 gives 30-4=26, level 1 or below gives 30, and level 5 or more gives 18 without the
		// clamp at 0.
		return actionSkillLevel >= maxLevel ? maxLevelBonus : Mathf.Max(0 , coolDownTime - bonus);
	}
}
