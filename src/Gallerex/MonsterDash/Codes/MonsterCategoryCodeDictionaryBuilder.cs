/*
 * Builds lookup tables from each MonsterCategoryCode to a DocCode holding that code and a label
 * for one language. Build chooses among BuildJA, BuildEN and BuildKO. Each of these creates a
 * fresh dictionary and adds the same seven keys, INVALID through RIVAL, in the same order. The key
 * passed to Add is always the code stored inside the DocCode, so looking up a code gives back an
 * entry whose code matches it.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    // MonsterCategoryCode
    class MonsterCategoryCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterCategoryCode> {
        /// <summary>
        /// Language selection works by equality tests only. For example, LanguageCode.EN fails the
        /// JA test and returns BuildEN's seven-entry map.
        /// </summary>
        public Dictionary<MonsterCategoryCode, DocCode<MonsterCategoryCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            }
            else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            else {
                // Unknown languages return null, and nothing here falls back to EN.
                return null;
            }
        }

        private Dictionary<MonsterCategoryCode, DocCode<MonsterCategoryCode>> BuildEN() {
            Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>> codes =
                new Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>>();
            // Every builder in this class starts with INVALID mapped to "--", and that label is
            // the same in all three languages.
            codes.Add(MonsterCategoryCode.INVALID, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.INVALID, "--"));
            codes.Add(MonsterCategoryCode.NONE, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.NONE, "none"));
            codes.Add(MonsterCategoryCode.PARAM_POWER_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.PARAM_POWER_UP, "param power up"));
            codes.Add(MonsterCategoryCode.LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.LEVEL_UP, "level up"));
            codes.Add(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, "action skill level up"));
            codes.Add(MonsterCategoryCode.GOLD, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.GOLD, "gold"));
            codes.Add(MonsterCategoryCode.RIVAL, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.RIVAL, "rival"));

            return codes;
        }

        /// <summary>
        /// Labels here are Japanese text, and the key set matches BuildEN exactly. A code added to
        /// the enum needs an entry in each of the three builders to be found in every language.
        /// </summary>
        private Dictionary<MonsterCategoryCode, DocCode<MonsterCategoryCode>> BuildJA() {
            Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>> codes =
                new Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>>();
            codes.Add(MonsterCategoryCode.INVALID, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.INVALID, "--"));
            codes.Add(MonsterCategoryCode.NONE, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.NONE, "なし"));
            codes.Add(MonsterCategoryCode.PARAM_POWER_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.PARAM_POWER_UP, "パラメータ強化用"));
            codes.Add(MonsterCategoryCode.LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.LEVEL_UP, "レベル育成用"));
            codes.Add(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, "アクションスキルレベル強化用"));
            codes.Add(MonsterCategoryCode.GOLD, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.GOLD, "ゴールド用"));
            codes.Add(MonsterCategoryCode.RIVAL, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.RIVAL, "ライバル専用"));

            return codes;
        }

        /// <summary>
        /// Returns the same seven labels as BuildEN, built as a separate dictionary instance.
        /// </summary>
        private Dictionary<MonsterCategoryCode, DocCode<MonsterCategoryCode>> BuildKO() {
            Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>> codes =
                new Dictionary<MonsterCategoryCode,DocCode<MonsterCategoryCode>>();
            codes.Add(MonsterCategoryCode.INVALID, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.INVALID, "--"));
            codes.Add(MonsterCategoryCode.NONE, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.NONE, "none"));
            codes.Add(MonsterCategoryCode.PARAM_POWER_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.PARAM_POWER_UP, "param power up"));
            codes.Add(MonsterCategoryCode.LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.LEVEL_UP, "level up"));
            codes.Add(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.ACTION_SKILL_LEVEL_UP, "action skill level up"));
            codes.Add(MonsterCategoryCode.GOLD, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.GOLD, "gold"));
            codes.Add(MonsterCategoryCode.RIVAL, new DocCode<MonsterCategoryCode>(MonsterCategoryCode.RIVAL, "rival"));

            return codes;
        }
    }
}
