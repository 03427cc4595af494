/*
 * Maps each MonsterBeastiaryStatusCode value to a DocCode that pairs the code with a display
 * label, in one of three languages. Build picks a private builder by LanguageCode. Each builder
 * makes a new dictionary, adds the same four keys in the same order with its own labels, and
 * returns it, so nothing is shared between calls or between languages.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    // MonsterBeastiaryStatusCode
    class MonsterBeastiaryStatusCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterBeastiaryStatusCode> {
        /// <summary>
        /// Compares the language against JA, EN and KO in turn, and the first match decides which
        /// label set is built. A new dictionary is returned on every call, so a caller may change
        /// it without touching later results.
        /// </summary>
        public Dictionary<MonsterBeastiaryStatusCode, DocCode<MonsterBeastiaryStatusCode>> Build(LanguageCode languageCode) {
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
                // Any language other than the three above yields null rather than an empty map or
                // a fallback language, so callers must check the result before reading keys.
                return null;
            }
        }

        private Dictionary<MonsterBeastiaryStatusCode, DocCode<MonsterBeastiaryStatusCode>> BuildEN() {
            Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>> codes =
                new Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>>();
            // INVALID gets the placeholder "--" in every language. Dictionary.Add throws
            // ArgumentException on a repeated key, so adding a code twice fails at build time
            // instead of overwriting the earlier entry.
            codes.Add(MonsterBeastiaryStatusCode.INVALID, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.INVALID, "--"));
            codes.Add(MonsterBeastiaryStatusCode.NONE, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.NONE, "none"));
            codes.Add(MonsterBeastiaryStatusCode.EXTRA_MEMBER, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.EXTRA_MEMBER, "extra member"));
            codes.Add(MonsterBeastiaryStatusCode.APPEAR, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.APPEAR, "appear"));

            return codes;
        }

        private Dictionary<MonsterBeastiaryStatusCode, DocCode<MonsterBeastiaryStatusCode>> BuildJA() {
            Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>> codes =
                new Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>>();
            codes.Add(MonsterBeastiaryStatusCode.INVALID, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.INVALID, "--"));
            codes.Add(MonsterBeastiaryStatusCode.NONE, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.NONE, "未所持"));
            codes.Add(MonsterBeastiaryStatusCode.EXTRA_MEMBER, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.EXTRA_MEMBER, "助っ人で選択"));
            codes.Add(MonsterBeastiaryStatusCode.APPEAR, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.APPEAR, "入手"));

            return codes;
        }

        /// <summary>
        /// Its four labels are the same strings as BuildEN's. The two methods are separate, so
        /// editing an English label in one leaves the other unchanged.
        /// </summary>
        private Dictionary<MonsterBeastiaryStatusCode, DocCode<MonsterBeastiaryStatusCode>> BuildKO() {
            Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>> codes =
                new Dictionary<MonsterBeastiaryStatusCode,DocCode<MonsterBeastiaryStatusCode>>();
            codes.Add(MonsterBeastiaryStatusCode.INVALID, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.INVALID, "--"));
            codes.Add(MonsterBeastiaryStatusCode.NONE, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.NONE, "none"));
            codes.Add(MonsterBeastiaryStatusCode.EXTRA_MEMBER, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.EXTRA_MEMBER, "extra member"));
            codes.Add(MonsterBeastiaryStatusCode.APPEAR, new DocCode<MonsterBeastiaryStatusCode>(MonsterBeastiaryStatusCode.APPEAR, "appear"));

            return codes;
        }
    }
}
