/*
 * Builds a dictionary mapping each SameMonsterRuleCode to a DocCode with that same code and a
 * display label in the requested language. Build dispatches to one of three private builders, and
 * each call yields a new three-entry dictionary, so callers own what they receive and share
 * nothing with later calls.
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;
    
    /// <summary>
    /// 共闘フレンドの条件のコードビルダー
    /// </summary>
    internal class SameMonsterRuleCodeDictionaryBuilder : CodeDictionaryBuilder<SameMonsterRuleCode>
    {
        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <param name="languageCode">言語コード</param>
        /// <returns>辞書</returns>
        public Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>> Build(LanguageCode languageCode)
        {
            // Only JA, EN and KO are handled; the default case returns null for every other value.
            switch (languageCode)
            {
                case LanguageCode.JA: return this.BuildJA();
                case LanguageCode.EN: return this.BuildEN();
                case LanguageCode.KO: return this.BuildKO();
                default: return null;
            }
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>> BuildEN()
        {
            // Each key is also the code inside its DocCode. For instance, looking up
            // NOT_SAME_EVOLUTION_LINE returns a DocCode whose code is NOT_SAME_EVOLUTION_LINE and
            // whose label is "not same evolution line".
            return new Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>>()
            {
                { SameMonsterRuleCode.INVALID, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.INVALID, "--") },
                { SameMonsterRuleCode.NOT_SAME_MONSTER, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_MONSTER, "not same monster") },
                { SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, "not same evolution line") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>> BuildJA()
        {
            // Same three keys as the EN and KO tables, with Japanese labels, and INVALID keeps
            // "--". A key added here but not in the other tables would be missing only for those
            // languages.
            return new Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>>()
            {
                { SameMonsterRuleCode.INVALID, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.INVALID, "--") },
                { SameMonsterRuleCode.NOT_SAME_MONSTER, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_MONSTER, "同一モンスターID不可") },
                { SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, "同一進化系統モンスター不可") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>> BuildKO()
        {
            // The KO labels match the EN text exactly.
            return new Dictionary<SameMonsterRuleCode, DocCode<SameMonsterRuleCode>>()
            {
                { SameMonsterRuleCode.INVALID, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.INVALID, "--") },
                { SameMonsterRuleCode.NOT_SAME_MONSTER, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_MONSTER, "not same monster") },
                { SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, new DocCode<SameMonsterRuleCode>(SameMonsterRuleCode.NOT_SAME_EVOLUTION_LINE, "not same evolution line") },
            };
        }
    }
}
