/*
 * Maps each ExtraMemberTypeCode to a DocCode holding that code and a label in the requested
 * language. Build dispatches on LanguageCode to one of three private methods. Each method fills
 * and returns a new dictionary with the same three keys, so the tables never share instances or
 * state, and only the label text differs between them.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    internal class ExtraMemberTypeCodeDictionaryBuilder : CodeDictionaryBuilder<ExtraMemberTypeCode> {
        /// <summary>
        /// JA, EN and KO each get a table; every other LanguageCode yields null rather than an
        /// empty dictionary or a fallback language.
        /// </summary>
        public Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            } else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            } else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            return null;
        }

        private Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>> BuildEN() {
            var dic = new Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>>();
            // Each entry passes its key again as the DocCode's first argument, so a new member
            // needs the same value written in both places.
            dic.Add(ExtraMemberTypeCode.INVALID, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.INVALID, "--"));
            dic.Add(ExtraMemberTypeCode.NORMAL_PLAYER, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.NORMAL_PLAYER, "normal player"));
            dic.Add(ExtraMemberTypeCode.FRIEND, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.FRIEND, "friend"));
            return dic;
        }

        private Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>> BuildJA() {
            var dic = new Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>>();
            dic.Add(ExtraMemberTypeCode.INVALID, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.INVALID, "--"));
            dic.Add(ExtraMemberTypeCode.NORMAL_PLAYER, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.NORMAL_PLAYER, "フレンド以外"));
            dic.Add(ExtraMemberTypeCode.FRIEND, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.FRIEND, "フレンド"));
            return dic;
        }

        /// <summary>
        /// Uses the same English labels as BuildEN, with INVALID shown as "--" as in the other
        /// tables.
        /// </summary>
        private Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>> BuildKO() {
            var dic = new Dictionary<ExtraMemberTypeCode, DocCode<ExtraMemberTypeCode>>();
            dic.Add(ExtraMemberTypeCode.INVALID, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.INVALID, "--"));
            dic.Add(ExtraMemberTypeCode.NORMAL_PLAYER, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.NORMAL_PLAYER, "normal player"));
            dic.Add(ExtraMemberTypeCode.FRIEND, new DocCode<ExtraMemberTypeCode>(ExtraMemberTypeCode.FRIEND, "friend"));
            return dic;
        }
    }
}
