using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// リーダースキルの効果対象のコード
    /// </summary>
    public enum LeaderSkillEffectTargetCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,

        /// <summary>
        /// チーム全員
        /// </summary>
        TEAM = 0,

        /// <summary>
        /// 同属性
        /// </summary>
        SAME_ATTRIBUTE = 1,
    }
}
