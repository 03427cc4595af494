/*
 * Rarity grades, numbered from zero and ordered by rarity number.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// レアリティコード
    /// </summary>
    public enum RareCode
    {
        INVALID = -1,
        /// <summary>
        /// Each RARE_n has the value n - 1, so RARE_7 is 6.
        /// </summary>
        RARE_1 = 0,
        RARE_2 = 1,
        RARE_3 = 2,
        RARE_4 = 3,
        RARE_5 = 4,
        RARE_6 = 5,
        RARE_7 = 6,
    }
}
