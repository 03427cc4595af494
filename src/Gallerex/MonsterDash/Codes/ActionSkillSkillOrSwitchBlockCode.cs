using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// アクションスキルの固有アクション/変更ブロック枠のコード
    /// </summary>
    public enum ActionSkillSkillOrSwitchBlockCode
    {
        /// <summary>
        /// 無効
        /// </summary>
        INVALID = -1,
        /// <summary>
        /// 変更ブロック
        /// </summary>
        SWITCH_BLOCK = 0,
        /// <summary>
        /// 固有アクションブロック
        /// </summary>
        SKILL_BLOCK = 1,
        /// <summary>
        /// 変更*固有アクションブロック
        /// </summary>
        SWITCH_AND_SKILL_BLOCK = 2,
    }
}
