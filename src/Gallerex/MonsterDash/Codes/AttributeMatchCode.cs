using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 属性マッチング CODE
    /// </summary>
    public enum AttributeMatchCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 不利
        /// </summary>
        POOR = 0,
        /// <summary>
        /// やや不利
        /// </summary>
        CHEAP = 1,
        /// <summary>
        /// 普通
        /// </summary>
        NORMAL = 2,
        /// <summary>
        /// 有利
        /// </summary>
        GOOD= 3,
        /// <summary>
        /// かなり有利
        /// </summary>
        BETTER= 4,
        /// <summary>
        /// 最高に有利
        /// </summary>
        BEST = 5,
    }
}
