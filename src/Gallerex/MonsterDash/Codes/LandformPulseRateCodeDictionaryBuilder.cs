/*
 * Builds the lookup from landform pulse rate codes to their DocCode labels for Japanese, English
 * or Korean. Build chooses the table by language. Each private builder makes a new dictionary
 * holding eight entries in the same order: INVALID, three graded rates, EVER and three numbered
 * special rates. Japanese labels use single kanji for the grades and full-width digits for the
 * specials, while the Korean table repeats the English text.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    /// <summary>
    /// CodeDictionary を構築する．
    /// </summary>
    internal class LandformPulseRateCodeDictionaryBuilder : CodeDictionaryBuilder<LandformPulseRateCode> {
        /// <summary>
        /// 指定の言語で CodeDictionary を構築する．
        /// </summary>
        /// <param name="languageCode">言語．</param>
        /// <returns>CodeDictionary．</returns>
        public Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> Build(LanguageCode languageCode) {
            // Any language other than JA, EN or KO leaves the switch and yields null.
            switch (languageCode) {
                case LanguageCode.JA:
                    return this.BuildJA();
                case LanguageCode.EN:
                    return this.BuildEN();
                case LanguageCode.KO:
                    return this.BuildKO();
            }
            return null;
        }
        private Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> BuildEN() {
            Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> dic = new Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>>();
            {
                // INVALID maps to the four-dash placeholder in every table. This matches the
                // landform effect labels rather than the two-dash form used for gacha, mail and
                // payment codes.
                dic.Add(LandformPulseRateCode.INVALID, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.INVALID, "----"));
                // Each Add throws ArgumentException if the same code is added twice, so a table
                // can never hold two labels for one code.
                dic.Add(LandformPulseRateCode.LOW, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.LOW, "low"));
                dic.Add(LandformPulseRateCode.MIDDLE, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.MIDDLE, "middle"));
                dic.Add(LandformPulseRateCode.HIGH, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.HIGH, "high"));
                dic.Add(LandformPulseRateCode.EVER, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.EVER, "ever"));
                dic.Add(LandformPulseRateCode.SPECIAL1, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL1, "special1"));
                dic.Add(LandformPulseRateCode.SPECIAL2, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL2, "special2"));
                dic.Add(LandformPulseRateCode.SPECIAL3, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL3, "special3"));
            }
            return dic;
        }
        private Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> BuildJA() {
            Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> dic = new Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>>();
            {
                dic.Add(LandformPulseRateCode.INVALID, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.INVALID, "----"));
                // LOW, MIDDLE and HIGH become 小, 中 and 大. A Japanese lookup of
                // LandformPulseRateCode.HIGH therefore returns the DocCode labelled 大.
                dic.Add(LandformPulseRateCode.LOW, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.LOW, "小"));
                dic.Add(LandformPulseRateCode.MIDDLE, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.MIDDLE, "中"));
                dic.Add(LandformPulseRateCode.HIGH, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.HIGH, "大"));
                dic.Add(LandformPulseRateCode.EVER, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.EVER, "常時"));
                // The special labels use the full-width digits １ to ３. Anything that compares or
                // parses these strings must match those characters, not ASCII 1 to 3.
                dic.Add(LandformPulseRateCode.SPECIAL1, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL1, "特殊１"));
                dic.Add(LandformPulseRateCode.SPECIAL2, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL2, "特殊２"));
                dic.Add(LandformPulseRateCode.SPECIAL3, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL3, "特殊３"));
            }
            return dic;
        }
        private Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> BuildKO() {
            Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>> dic = new Dictionary<LandformPulseRateCode, DocCode<LandformPulseRateCode>>();
            {
                // The Korean entries reuse the English strings unchanged, so editing an English
                // label does not update this table.
                dic.Add(LandformPulseRateCode.INVALID, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.INVALID, "----"));
                dic.Add(LandformPulseRateCode.LOW, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.LOW, "low"));
                dic.Add(LandformPulseRateCode.MIDDLE, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.MIDDLE, "middle"));
                dic.Add(LandformPulseRateCode.HIGH, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.HIGH, "high"));
                dic.Add(LandformPulseRateCode.EVER, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.EVER, "ever"));
                dic.Add(LandformPulseRateCode.SPECIAL1, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL1, "special1"));
                dic.Add(LandformPulseRateCode.SPECIAL2, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL2, "special2"));
                dic.Add(LandformPulseRateCode.SPECIAL3, new DocCode<LandformPulseRateCode>(LandformPulseRateCode.SPECIAL3, "special3"));
            }
            return dic;
        }
    }
}
