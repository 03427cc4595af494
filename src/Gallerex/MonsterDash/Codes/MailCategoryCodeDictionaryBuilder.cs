/*
 * Gives mail category codes a DocCode label in Japanese, English or Korean, as a new dictionary
 * built on each call to Build. Each of the three tables holds the same three codes: INVALID,
 * NORMAL and ADMIN. INVALID is shown as a two-dash placeholder, and the Korean text is copied from
 * the English.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes {
    /// <summary>
    /// CodeDictionary を構築する．
    /// </summary>
    internal class MailCategoryCodeDictionaryBuilder : CodeDictionaryBuilder<MailCategoryCode> {
        /// <summary>
        /// 指定の言語で CodeDictionary を構築する．
        /// </summary>
        /// <param name="languageCode">言語．</param>
        /// <returns>CodeDictionary．</returns>
        public Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> Build(LanguageCode languageCode) {
            // Unlisted languages return null rather than falling back to another table.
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
        private Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> BuildEN() {
            Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> dic = new Dictionary<MailCategoryCode, DocCode<MailCategoryCode>>();
            {
                // Add throws ArgumentException on a repeated key, so each category appears only
                // once per table.
                dic.Add(MailCategoryCode.INVALID, new DocCode<MailCategoryCode>(MailCategoryCode.INVALID, "--"));
                dic.Add(MailCategoryCode.NORMAL, new DocCode<MailCategoryCode>(MailCategoryCode.NORMAL, "normal"));
                dic.Add(MailCategoryCode.ADMIN, new DocCode<MailCategoryCode>(MailCategoryCode.ADMIN, "admin"));
            }
            return dic;
        }
        private Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> BuildJA() {
            Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> dic = new Dictionary<MailCategoryCode, DocCode<MailCategoryCode>>();
            {
                dic.Add(MailCategoryCode.INVALID, new DocCode<MailCategoryCode>(MailCategoryCode.INVALID, "--"));
                dic.Add(MailCategoryCode.NORMAL, new DocCode<MailCategoryCode>(MailCategoryCode.NORMAL, "ノーマル"));
                // ADMIN is labelled 管理用 in Japanese. So Build(LanguageCode.JA) followed by a
                // lookup of MailCategoryCode.ADMIN returns that DocCode, while English and Korean
                // return the one labelled admin.
                dic.Add(MailCategoryCode.ADMIN, new DocCode<MailCategoryCode>(MailCategoryCode.ADMIN, "管理用"));
            }
            return dic;
        }
        private Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> BuildKO() {
            Dictionary<MailCategoryCode, DocCode<MailCategoryCode>> dic = new Dictionary<MailCategoryCode, DocCode<MailCategoryCode>>();
            {
                // The Korean entries keep the English text, so changes to the English labels are
                // not picked up here.
                dic.Add(MailCategoryCode.INVALID, new DocCode<MailCategoryCode>(MailCategoryCode.INVALID, "--"));
                dic.Add(MailCategoryCode.NORMAL, new DocCode<MailCategoryCode>(MailCategoryCode.NORMAL, "normal"));
                dic.Add(MailCategoryCode.ADMIN, new DocCode<MailCategoryCode>(MailCategoryCode.ADMIN, "admin"));
            }
            return dic;
        }
    }
}
