namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// レース復帰状態
    /// </summary>
    public enum RaceReturnStatusCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 正常終了(復帰不要)
        /// </summary>
        NONE = 0,

        /// <summary>
        /// 強制終了を検知したので、寸断した試合が存在する
        /// </summary>
        EXIST = 1,

        /// <summary>
        /// 復帰できるレースが存在するが、リザルトを求められず、現状復帰する方法が無い。
        /// </summary>
        DISCONNECT = 2,
    }
}
