/*
 * Supplies, per language, a dictionary from OtherMenuCategoryCode to a DocCode that holds the same
 * code and a label. Build routes JA, EN and KO to their own private builder, and each builder
 * returns a newly created two-entry dictionary on every call.
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;
    
    /// <summary>
    /// その他メニューカテゴリのコードビルダー
    /// </summary>
    internal class OtherMenuCategoryCodeDictionaryBuilder : CodeDictionaryBuilder<OtherMenuCategoryCode>
    {
        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <param name="languageCode">言語コード</param>
        /// <returns>辞書</returns>
        public Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>> Build(LanguageCode languageCode)
        {
            // Languages not listed hit the default case and get null, so the result must be
            // checked for null before use.
            switch (languageCode)
            {
                case LanguageCode.JA: return this.BuildJA();
                case LanguageCode.EN: return this.BuildEN();
                case LanguageCode.KO: return this.BuildKO();
                default: return null;
            }
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>> BuildEN()
        {
            // Two keys: INVALID, with a dash label, and CAPTURE_SITE. A code not listed here has
            // no entry, so indexing for it throws KeyNotFoundException, while TryGetValue returns
            // false.
            return new Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>>()
            {
                { OtherMenuCategoryCode.INVALID, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.INVALID, "--") },
                { OtherMenuCategoryCode.CAPTURE_SITE, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.CAPTURE_SITE, "capture site") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>> BuildJA()
        {
            // Same two keys as EN, with a Japanese label for CAPTURE_SITE. A duplicate key in this
            // initializer would throw ArgumentException when the method runs.
            return new Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>>()
            {
                { OtherMenuCategoryCode.INVALID, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.INVALID, "--") },
                { OtherMenuCategoryCode.CAPTURE_SITE, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.CAPTURE_SITE, "攻略サイト") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>> BuildKO()
        {
            // The KO table reuses the EN label text.
            return new Dictionary<OtherMenuCategoryCode, DocCode<OtherMenuCategoryCode>>()
            {
                { OtherMenuCategoryCode.INVALID, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.INVALID, "--") },
                { OtherMenuCategoryCode.CAPTURE_SITE, new DocCode<OtherMenuCategoryCode>(OtherMenuCategoryCode.CAPTURE_SITE, "capture site") },
            };
        }
    }
}
