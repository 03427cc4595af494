/*
 * Numbers each passive skill effect kind; the valid members run without gaps from 0 to 22, and -1
 * means unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// パッシブスキルの効果コード
    /// </summary>
    public enum PassiveSkillEffectTypeCode
    {
        INVALID = -1,
        /// <summary>
        /// Because the values are contiguous, casting each integer from 0 through
        /// (int)START_DASH_UP gives every valid member, 23 in all.
        /// </summary>
        STAMINA_RECOVERY = 0,
        POWER_UP = 1,
        DASH_UP = 2,
        GUTS_UP = 3,
        QUICK_BRAKING = 4,
        SKILL_GAUGE_RECOVERY = 5,
        /// <summary>
        /// The ANTI_ members occupy 6 through 14, plus 17 further down.
        /// </summary>
        ANTI_NOT_SWITCH = 6,
        ANTI_NOT_USE_SKILL = 7,
        ANTI_SPEED_DOWN = 8,
        ANTI_ATTRIBUTE_MATCH_DOWN = 9,
        ANTI_STAMINA_DOWN = 10,
        ANTI_STAMINA_DOWN_FLOOR = 11,
        ANTI_SHIELD = 12,
        ANTI_SLIP_FLOOR = 13,
        ANTI_DAMAGE_FLOOR = 14,
        SPEED_UP = 15,
        STAMINA_COST_DOWN = 16,
        ANTI_SPEED_DOWN_AT_LOW_STAMINA = 17,
        EXP_UP = 18,
        GOLD_UP = 19,
        HONOR_POINT_UP = 20,
        REWARD_BOX_DROP_RATE_UP = 21,
        START_DASH_UP = 22,
    }
}
