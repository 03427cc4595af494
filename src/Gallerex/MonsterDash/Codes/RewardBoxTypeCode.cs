namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 報酬BOX種別コード
    /// </summary>
    public enum RewardBoxTypeCode
    {
        INVALID = -1,
        BRONZE_SMALL = 0, // ブロンズBOX（小）
        SILVER_SMALL = 1, // シルバーBOX（小）
        GOLD_SMALL = 2, // ゴールドBOX（小）
        PLATINUM_SMALL = 3, // プラチナBOX（小）
        /// <summary>
        /// LARGE boxes follow all the SMALL ones, so a large box is its small value plus 4.
        /// </summary>
        BRONZE_LARGE = 4, // ブロンズBOX（大）
        SILVER_LARGE = 5, // シルバーBOX（大）
        GOLD_LARGE = 6, // ゴールドBOX（大）
        PLATINUM_LARGE = 7, // プラチナBOX（大）
    }
}
