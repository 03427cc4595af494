/*
 * Player rank tiers, ordered so that a larger number is a later tier.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// プレイヤーランク コード
    /// </summary>
    public enum PlayerRankCode
    {
        /// <summary>
        /// Numbers here do not match PlayerSubRankCode: GOLD is 3 here, but 3 there is BRONZE_A.
        /// </summary>
        INVALID = -1,
        BEGINNER = 0,
        BRONZE = 1,
        SILVER = 2,
        GOLD = 3,
        PLATINUM = 4,
        LEGEND = 5,
        DASH = 6,
    }
}
