/*
 * Team slots, from the leader through an extra slot.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// チームメンバーコード
    /// </summary>
    public enum TeamMemberCode
    {
        INVALID = -1,
        /// <summary>
        /// LEADER is 0, so an unset TeamMemberCode field points to the leader rather than INVALID.
        /// </summary>
        LEADER = 0,
        MEMBER_1 = 1,
        MEMBER_2 = 2,
        MEMBER_3 = 3,
        /// <summary>
        /// Slots 0–3 form the regular team, and 4 is the extra slot.
        /// </summary>
        EXTRA_MEMBER = 4,
    }
}
