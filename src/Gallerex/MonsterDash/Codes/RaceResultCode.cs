namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// レース順位
    /// </summary>
    public enum RaceResultCode
    {
        /// <summary>
        /// 未設定
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// リタイア
        /// </summary>
        RETIRE = 99,

        /// <summary>
        /// タイムオーバー
        /// </summary>
        TIME_OVER = 100,

        /// <summary>
        /// コンティニュー
        /// </summary>
        CONTINUE = 101,

        /// <summary>
        /// コンティニュー要求
        /// </summary>
        REQUEST_CONTINUE = 102,

        /// <summary>
        /// 1位
        /// </summary>
        RANK_1 = 1,

        /// <summary>
        /// 2位
        /// </summary>
        RANK_2 = 2,

        /// <summary>
        /// 3位
        /// </summary>
        RANK_3 = 3,

        /// <summary>
        /// 4位
        /// </summary>
        RANK_4 = 4,
    }
}
