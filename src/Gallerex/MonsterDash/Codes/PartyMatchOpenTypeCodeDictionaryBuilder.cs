/*
 * Produces the label table for PartyMatchOpenTypeCode in one of three languages. Build chooses a
 * private builder by LanguageCode. Each builder creates a new dictionary holding INVALID,
 * MATCH_CODE and ANYBODY, each keyed by the code and valued with a DocCode built from that same
 * code and its label. Nothing is cached, so every Build call constructs the table again.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    internal class PartyMatchOpenTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PartyMatchOpenTypeCode> {
        /// <summary>
        /// Example: LanguageCode.EN leads to BuildEN, and looking up ANYBODY in the result gives a
        /// DocCode labelled "anybody"; a language outside JA, EN and KO returns null.
        /// </summary>
        public Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            } else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            } else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            return null;
        }

        private Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>> BuildEN() {
            var dic = new Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>>();
            // Dictionary.Add rejects a duplicate key with an ArgumentException, so each code may
            // appear only once per table.
            dic.Add(PartyMatchOpenTypeCode.INVALID, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.INVALID, "--"));
            dic.Add(PartyMatchOpenTypeCode.MATCH_CODE, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.MATCH_CODE, "match code"));
            dic.Add(PartyMatchOpenTypeCode.ANYBODY, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.ANYBODY, "anybody"));
            return dic;
        }

        private Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>> BuildJA() {
            var dic = new Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>>();
            dic.Add(PartyMatchOpenTypeCode.INVALID, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.INVALID, "--"));
            dic.Add(PartyMatchOpenTypeCode.MATCH_CODE, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.MATCH_CODE, "大会コード発行"));
            dic.Add(PartyMatchOpenTypeCode.ANYBODY, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.ANYBODY, "誰でもOK"));
            return dic;
        }

        /// <summary>
        /// The KO labels are the same English text as in BuildEN.
        /// </summary>
        private Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>> BuildKO() {
            var dic = new Dictionary<PartyMatchOpenTypeCode, DocCode<PartyMatchOpenTypeCode>>();
            dic.Add(PartyMatchOpenTypeCode.INVALID, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.INVALID, "--"));
            dic.Add(PartyMatchOpenTypeCode.MATCH_CODE, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.MATCH_CODE, "match code"));
            dic.Add(PartyMatchOpenTypeCode.ANYBODY, new DocCode<PartyMatchOpenTypeCode>(PartyMatchOpenTypeCode.ANYBODY, "anybody"));
            return dic;
        }
    }
}
