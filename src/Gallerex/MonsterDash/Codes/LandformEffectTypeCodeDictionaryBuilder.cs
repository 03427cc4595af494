/*
 * Supplies the display labels for landform effect type codes in Japanese, English or Korean, as a
 * dictionary from code to DocCode. Build dispatches on the language to one of three private
 * builders. Each builder creates a new dictionary and adds the same six codes in the same order.
 * The Korean builder reuses the English strings, and INVALID shows a four-dash placeholder in
 * every language rather than a name.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes{
    /// <summary>
    /// CodeDictionary を構築する．
    /// </summary>
    internal class LandformEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<LandformEffectTypeCode> {
        /// <summary>
        /// 指定の言語で CodeDictionary を構築する．
        /// </summary>
        /// <param name="languageCode">言語．</param>
        /// <returns>CodeDictionary．</returns>
        public Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> Build(LanguageCode languageCode) {
            // Languages other than JA, EN and KO return null instead of a dictionary.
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
        private Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> BuildEN() {
            // Because a new dictionary is made per call, the caller can change the result without
            // affecting later results.
            Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> dic = new Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>>();
            {
                // Entries are added with Add, not the indexer. Listing a code twice therefore
                // makes the build throw ArgumentException instead of silently keeping the last
                // label.
                dic.Add(LandformEffectTypeCode.INVALID, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.INVALID, "----"));
                dic.Add(LandformEffectTypeCode.NORMAL, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.NORMAL, "normal"));
                dic.Add(LandformEffectTypeCode.DAMAGE, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.DAMAGE, "damage"));
                // STAMINA_DOWN's label is two words separated by a space, not by the underscore of
                // its code name, and the string is returned exactly as written.
                dic.Add(LandformEffectTypeCode.STAMINA_DOWN, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.STAMINA_DOWN, "stamina down"));
                dic.Add(LandformEffectTypeCode.POWER, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.POWER, "power"));
                dic.Add(LandformEffectTypeCode.SLIP, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.SLIP, "slip"));
            }
            return dic;
        }
        private Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> BuildJA() {
            Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> dic = new Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>>();
            {
                dic.Add(LandformEffectTypeCode.INVALID, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.INVALID, "----"));
                dic.Add(LandformEffectTypeCode.NORMAL, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.NORMAL, "ノーマル"));
                dic.Add(LandformEffectTypeCode.DAMAGE, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.DAMAGE, "ダメージ"));
                // A code missing from one language's table has no entry there, so indexing that
                // dictionary with it throws KeyNotFoundException. The three tables have to list
                // the same codes for lookups to behave alike in every language.
                dic.Add(LandformEffectTypeCode.STAMINA_DOWN, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.STAMINA_DOWN, "スタミナダウン"));
                dic.Add(LandformEffectTypeCode.POWER, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.POWER, "パワー"));
                dic.Add(LandformEffectTypeCode.SLIP, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.SLIP, "スリップ"));
            }
            return dic;
        }
        private Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> BuildKO() {
            Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>> dic = new Dictionary<LandformEffectTypeCode, DocCode<LandformEffectTypeCode>>();
            {
                // The Korean labels are copied from the English table word for word. A change to
                // an English label is not picked up here automatically.
                dic.Add(LandformEffectTypeCode.INVALID, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.INVALID, "----"));
                dic.Add(LandformEffectTypeCode.NORMAL, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.NORMAL, "normal"));
                dic.Add(LandformEffectTypeCode.DAMAGE, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.DAMAGE, "damage"));
                dic.Add(LandformEffectTypeCode.STAMINA_DOWN, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.STAMINA_DOWN, "stamina down"));
                dic.Add(LandformEffectTypeCode.POWER, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.POWER, "power"));
                dic.Add(LandformEffectTypeCode.SLIP, new DocCode<LandformEffectTypeCode>(LandformEffectTypeCode.SLIP, "slip"));
            }
            return dic;
        }
    }
}
