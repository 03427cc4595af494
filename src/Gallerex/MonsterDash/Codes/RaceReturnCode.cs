namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// リザルトフラグ
    /// </summary>
    public enum RaceReturnCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// リタイア
        /// </summary>
        RETIRE = 0,

        /// <summary>
        /// リザルトから復帰
        /// </summary>
        RETURN_RACE = 1,
    }
}
