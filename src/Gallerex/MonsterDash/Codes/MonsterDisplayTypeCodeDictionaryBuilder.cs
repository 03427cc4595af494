/*
 * Produces per-language dictionaries that map MonsterDisplayTypeCode values to DocCode entries
 * carrying a label. Unlike the other code maps shown alongside it, which add NONE, this one holds
 * five keys: INVALID, FRIEND_GACHA, PREMIUM_GACHA, RACE_REWARD and CAMPAIGN. Build routes JA, EN
 * and KO to their own private builder, and each builder fills and returns a brand-new dictionary.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    // MonsterDisplayTypeCode
    class MonsterDisplayTypeCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterDisplayTypeCode> {
        /// <summary>
        /// Dispatch is a chain of equality checks on distinct values, so their order does not
        /// change the result. Each of the three known languages reaches exactly one builder.
        /// </summary>
        public Dictionary<MonsterDisplayTypeCode, DocCode<MonsterDisplayTypeCode>> Build(LanguageCode languageCode) {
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
                // Returns null for any other LanguageCode, so using the result without a null
                // check throws NullReferenceException.
                return null;
            }
        }

        private Dictionary<MonsterDisplayTypeCode, DocCode<MonsterDisplayTypeCode>> BuildEN() {
            Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>> codes =
                new Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>>();
            // Only these five codes become keys. The Dictionary indexer throws
            // KeyNotFoundException for any other value, so TryGetValue is the way to probe a code
            // that is not listed.
            codes.Add(MonsterDisplayTypeCode.INVALID, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.INVALID, "--"));
            codes.Add(MonsterDisplayTypeCode.FRIEND_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.FRIEND_GACHA, "friend gacha"));
            codes.Add(MonsterDisplayTypeCode.PREMIUM_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.PREMIUM_GACHA, "premium gacha"));
            codes.Add(MonsterDisplayTypeCode.RACE_REWARD, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.RACE_REWARD, "race reward"));
            codes.Add(MonsterDisplayTypeCode.CAMPAIGN, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.CAMPAIGN, "campaign"));

            return codes;
        }

        /// <summary>
        /// Japanese labels for the same five keys, in the same insertion order as BuildEN.
        /// </summary>
        private Dictionary<MonsterDisplayTypeCode, DocCode<MonsterDisplayTypeCode>> BuildJA() {
            Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>> codes =
                new Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>>();
            codes.Add(MonsterDisplayTypeCode.INVALID, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.INVALID, "--"));
            codes.Add(MonsterDisplayTypeCode.FRIEND_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.FRIEND_GACHA, "フレンドガチャ"));
            codes.Add(MonsterDisplayTypeCode.PREMIUM_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.PREMIUM_GACHA, "プレミアムガチャ"));
            codes.Add(MonsterDisplayTypeCode.RACE_REWARD, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.RACE_REWARD, "レースの賞品"));
            codes.Add(MonsterDisplayTypeCode.CAMPAIGN, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.CAMPAIGN, "キャンペーン"));

            return codes;
        }

        /// <summary>
        /// Same five keys and the same English strings as BuildEN, in a new dictionary on each
        /// call.
        /// </summary>
        private Dictionary<MonsterDisplayTypeCode, DocCode<MonsterDisplayTypeCode>> BuildKO() {
            Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>> codes =
                new Dictionary<MonsterDisplayTypeCode,DocCode<MonsterDisplayTypeCode>>();
            codes.Add(MonsterDisplayTypeCode.INVALID, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.INVALID, "--"));
            codes.Add(MonsterDisplayTypeCode.FRIEND_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.FRIEND_GACHA, "friend gacha"));
            codes.Add(MonsterDisplayTypeCode.PREMIUM_GACHA, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.PREMIUM_GACHA, "premium gacha"));
            codes.Add(MonsterDisplayTypeCode.RACE_REWARD, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.RACE_REWARD, "race reward"));
            codes.Add(MonsterDisplayTypeCode.CAMPAIGN, new DocCode<MonsterDisplayTypeCode>(MonsterDisplayTypeCode.CAMPAIGN, "campaign"));

            return codes;
        }
    }
}
