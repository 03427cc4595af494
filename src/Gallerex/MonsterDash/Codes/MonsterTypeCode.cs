using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// モンスタータイプコード
    /// </summary>
    public enum MonsterTypeCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 加速型
        /// </summary>
        ACCELERATE = 0,
        /// <summary>
        /// 高速型
        /// </summary>
        HIGH_SPEED = 1,
     }
}
