/*
 * Sub-ranks split most tiers into C, B and A steps, in ascending numeric order.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// プレイヤーサブランク コード
    /// </summary>
    public enum PlayerSubRankCode
    {
        INVALID = -1,
        BEGINNER = 0,
        BRONZE_C = 1,
        BRONZE_B = 2,
        BRONZE_A = 3,
        SILVER_C = 4,
        SILVER_B = 5,
        SILVER_A = 6,
        GOLD_C = 7,
        GOLD_B = 8,
        GOLD_A = 9,
        PLATINUM_C = 10,
        PLATINUM_B = 11,
        PLATINUM_A = 12,
        /// <summary>
        /// The DIAMOND tier and LEGEND at 16 have no same-numbered counterpart in PlayerRankCode,
        /// which ends with LEGEND 5 and DASH 6.
        /// </summary>
        DIAMOND_C = 13,
        DIAMOND_B = 14,
        DIAMOND_A = 15,
        LEGEND = 16,
    }
}
