using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// アクションスキルの効果対象のコード
    /// </summary>
    public enum ActionSkillEffectTargetCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// 自分
        /// </summary>        
        SELF_RUNNER = 0,
        /// <summary>
        /// 相手チーム全員
        /// </summary>
        ALL_RIVAL_RUNNER = 1,
        /// <summary>
        /// 1位のチーム
        /// </summary>
        TOP_RUNNER = 2,
        /// <summary>
        /// ランダム
        /// </summary>
        RANDOM_RUNNER = 3,
        /// <summary>
        /// 自分のチームメンバー
        /// </summary>
        SELF_TEAM_MEMBER = 4,
        /// <summary>
        /// 1位(スピード)
        /// </summary>
        TOP_SPEED_RUNNER = 5,
        /// <summary>
        /// 1位(スタミナ)
        /// </summary>
        TOP_STAMINA_RUNNER = 6,
        /// <summary>
        /// 全員
        /// </summary>
        ALL_RUNNER = 7,
    }
}
