/*
 * Maps each gacha type code to a DocCode that pairs the code with a display label, in Japanese,
 * English or Korean. Build picks the table by language, and each private method builds a new
 * dictionary on every call, so one result can be changed without touching another. All three
 * tables hold the same four keys in the same order. The Korean labels are the English ones.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    /// <summary>
    /// CodeDictionary を構築する．
    /// </summary>
    internal class GachaTypeCodeDictionaryBuilder : CodeDictionaryBuilder<GachaTypeCode> {
        /// <summary>
        /// 指定の言語で CodeDictionary を構築する．
        /// </summary>
        /// <param name="languageCode">言語．</param>
        /// <returns>CodeDictionary．</returns>
        public Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> Build(LanguageCode languageCode) {
            // Only JA, EN and KO have tables. Any other language code falls through the switch and
            // the method returns null, so callers must check for it.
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
        private Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> BuildEN() {
            Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> dic = new Dictionary<GachaTypeCode, DocCode<GachaTypeCode>>();
            {
                // INVALID gets the same two-dash placeholder label in every language.
                // Dictionary.Add throws ArgumentException on a repeated key, so each code may
                // appear only once per table.
                dic.Add(GachaTypeCode.INVALID, new DocCode<GachaTypeCode>(GachaTypeCode.INVALID, "--"));
                dic.Add(GachaTypeCode.NORMAL, new DocCode<GachaTypeCode>(GachaTypeCode.NORMAL, "normal"));
                dic.Add(GachaTypeCode.PREMIER, new DocCode<GachaTypeCode>(GachaTypeCode.PREMIER, "premier"));
                dic.Add(GachaTypeCode.EVENT, new DocCode<GachaTypeCode>(GachaTypeCode.EVENT, "event"));
            }
            return dic;
        }
        private Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> BuildJA() {
            Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> dic = new Dictionary<GachaTypeCode, DocCode<GachaTypeCode>>();
            {
                dic.Add(GachaTypeCode.INVALID, new DocCode<GachaTypeCode>(GachaTypeCode.INVALID, "--"));
                // For example, Build(LanguageCode.JA) reaches this table, and looking up
                // GachaTypeCode.NORMAL in the result yields the DocCode labelled ノーマル.
                dic.Add(GachaTypeCode.NORMAL, new DocCode<GachaTypeCode>(GachaTypeCode.NORMAL, "ノーマル"));
                dic.Add(GachaTypeCode.PREMIER, new DocCode<GachaTypeCode>(GachaTypeCode.PREMIER, "プレミア"));
                dic.Add(GachaTypeCode.EVENT, new DocCode<GachaTypeCode>(GachaTypeCode.EVENT, "イベント"));
            }
            return dic;
        }
        private Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> BuildKO() {
            Dictionary<GachaTypeCode, DocCode<GachaTypeCode>> dic = new Dictionary<GachaTypeCode, DocCode<GachaTypeCode>>();
            {
                dic.Add(GachaTypeCode.INVALID, new DocCode<GachaTypeCode>(GachaTypeCode.INVALID, "--"));
                dic.Add(GachaTypeCode.NORMAL, new DocCode<GachaTypeCode>(GachaTypeCode.NORMAL, "normal"));
                dic.Add(GachaTypeCode.PREMIER, new DocCode<GachaTypeCode>(GachaTypeCode.PREMIER, "premier"));
                dic.Add(GachaTypeCode.EVENT, new DocCode<GachaTypeCode>(GachaTypeCode.EVENT, "event"));
            }
            return dic;
        }
    }
}
