/*
 * Turns each GachaRenderingTypeCode into a DocCode that pairs the code with a label in the
 * requested language. Build chooses among three private builders, and each one allocates a fresh
 * three-entry dictionary on every call, so results are independent of one another.
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;
    
    /// <summary>
    /// ガチャ演出タイプのコードビルダー
    /// </summary>
    internal class GachaRenderingTypeCodeDictionaryBuilder : CodeDictionaryBuilder<GachaRenderingTypeCode>
    {
        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <param name="languageCode">言語コード</param>
        /// <returns>辞書</returns>
        public Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>> Build(LanguageCode languageCode)
        {
            // A language other than JA, EN or KO reaches the default branch and returns null, not
            // an empty dictionary.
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
        private Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>> BuildEN()
        {
            // Keys are INVALID, NORMAL and PREMIER, and each DocCode repeats its key as its code.
            // For a code absent from this table, the dictionary indexer throws
            // KeyNotFoundException, while TryGetValue returns false.
            return new Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>>()
            {
                { GachaRenderingTypeCode.INVALID, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.INVALID, "--") },
                { GachaRenderingTypeCode.NORMAL, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.NORMAL, "normal rendering") },
                { GachaRenderingTypeCode.PREMIER, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.PREMIER, "premier rendering") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>> BuildJA()
        {
            // Same three keys as EN, so a code found under one language is found under the others.
            // Only the labels change, and INVALID keeps "--" in every table.
            return new Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>>()
            {
                { GachaRenderingTypeCode.INVALID, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.INVALID, "--") },
                { GachaRenderingTypeCode.NORMAL, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.NORMAL, "ノーマル演出") },
                { GachaRenderingTypeCode.PREMIER, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.PREMIER, "プレミア演出") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>> BuildKO()
        {
            // The KO labels are the same text as the EN ones.
            return new Dictionary<GachaRenderingTypeCode, DocCode<GachaRenderingTypeCode>>()
            {
                { GachaRenderingTypeCode.INVALID, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.INVALID, "--") },
                { GachaRenderingTypeCode.NORMAL, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.NORMAL, "normal rendering") },
                { GachaRenderingTypeCode.PREMIER, new DocCode<GachaRenderingTypeCode>(GachaRenderingTypeCode.PREMIER, "premier rendering") },
            };
        }
    }
}
