/*
 * Lists the race sections in which a passive skill's effect applies, with -1 meaning unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// パッシブスキルの効果発動区間コード
    /// </summary>
    public enum PassiveSkillEffectRangeCode
    {
        INVALID = -1,
        /// <summary>
        /// This member is 0, so it is the default value of the enum.
        /// </summary>
        EVER = 0,
        FIRST_QUARTER = 1,
        LAST_QUARTER = 2,
    }
}
