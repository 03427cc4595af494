/*
 * Race series trophy grades, ordered by value.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// トロフィーコード
    /// </summary>
    public enum RaceSeriesTrophyCode
    {
        INVALID = -1,
        NONE = 0,
        BRONZE = 1,
        SILVER = 2,
        GOLD = 3,
        /// <summary>
        /// RaceTrophyCode shares values 0–3 by name but stops at GOLD, so casting 4 into it gives
        /// an undefined value.
        /// </summary>
        PLATINUM = 4,
    }
}
