using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// モンスター配置状態コード
    /// </summary>
    public enum MonsterStatusCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 未設置
        /// </summary>
        EMPTY = 0,
        /// <summary>
        /// セット
        /// </summary>
        SET = 1,
       
    }
}
