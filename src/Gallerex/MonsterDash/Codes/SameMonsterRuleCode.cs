/*
 * Rules for which monsters may be picked together, with -1 meaning unset.
 */
namespace Gallerex.MonsterDash.Codes
{
    /// <summary>
    /// 同じモンスター選出ルールコード
    /// </summary>
    public enum SameMonsterRuleCode
    {
        INVALID = -1,        
        /// <summary>
        /// As 0, this rule is the default value of a SameMonsterRuleCode field.
        /// </summary>
        NOT_SAME_MONSTER = 0,       // 同じモンスターは選出できない
        NOT_SAME_EVOLUTION_LINE = 1,        // 同じ進化ラインは選出できない
    }
}
