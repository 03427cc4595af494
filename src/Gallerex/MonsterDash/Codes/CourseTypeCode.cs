using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// コースタイプコード
    /// </summary>
    public enum CourseTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 通常コース
        /// </summary>
        NORMAL = 0,
        /// <summary>
        /// ジェネレートコース
        /// </summary>
        GENERATE = 1,
     }
}
