/*
 * Supplies label maps for MonsterFamilyCode, the smallest set here with three keys: INVALID, NONE
 * and DRAGON. Build selects one of three private builders by language. Each builder returns a new
 * dictionary whose DocCode values pair the key with its label.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    // MonsterFamilyCode
    class MonsterFamilyCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterFamilyCode> {
        /// <summary>
        /// JA, EN and KO each return a three-entry map, and any other LanguageCode falls through to
        /// the final else.
        /// </summary>
        public Dictionary<MonsterFamilyCode, DocCode<MonsterFamilyCode>> Build(LanguageCode languageCode) {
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
                // A null result is how an unsupported language is signalled here, and no exception
                // is thrown.
                return null;
            }
        }

        private Dictionary<MonsterFamilyCode, DocCode<MonsterFamilyCode>> BuildEN() {
            Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>> codes =
                new Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>>();
            // "--" for INVALID and "none" for NONE match the labels used by the EN builders of the
            // other code maps that have these keys.
            codes.Add(MonsterFamilyCode.INVALID, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.INVALID, "--"));
            codes.Add(MonsterFamilyCode.NONE, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.NONE, "none"));
            codes.Add(MonsterFamilyCode.DRAGON, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.DRAGON, "dragon"));

            return codes;
        }

        /// <summary>
        /// Japanese labels, with keys and order matching BuildEN.
        /// </summary>
        private Dictionary<MonsterFamilyCode, DocCode<MonsterFamilyCode>> BuildJA() {
            Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>> codes =
                new Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>>();
            codes.Add(MonsterFamilyCode.INVALID, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.INVALID, "--"));
            codes.Add(MonsterFamilyCode.NONE, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.NONE, "なし"));
            codes.Add(MonsterFamilyCode.DRAGON, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.DRAGON, "ドラゴン"));

            return codes;
        }

        /// <summary>
        /// Mirrors BuildEN entry for entry.
        /// </summary>
        private Dictionary<MonsterFamilyCode, DocCode<MonsterFamilyCode>> BuildKO() {
            Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>> codes =
                new Dictionary<MonsterFamilyCode,DocCode<MonsterFamilyCode>>();
            codes.Add(MonsterFamilyCode.INVALID, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.INVALID, "--"));
            codes.Add(MonsterFamilyCode.NONE, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.NONE, "none"));
            codes.Add(MonsterFamilyCode.DRAGON, new DocCode<MonsterFamilyCode>(MonsterFamilyCode.DRAGON, "dragon"));

            return codes;
        }
    }
}
