using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// アクションスキルのバーストエフェクトのコード
    /// </summary>
    public enum ActionSkillBurstEffectCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// 小
        /// </summary>
        SMALL = 0,
        /// <summary>
        /// 中
        /// </summary>
        MIDDLE = 1,
        /// <summary>
        /// 大
        /// </summary>
        LARGE = 2,
        /// <summary>
        /// 特大
        /// </summary>
        EXTRA_LARGE = 3,
     }
}
