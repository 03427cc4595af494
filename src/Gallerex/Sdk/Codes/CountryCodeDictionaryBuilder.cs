/*
 * Builds CountryCode display entries for a language. Japanese and English both get a one-entry map
 * from INVALID to "--". Any other language gets null rather than an empty map, so callers must
 * check for null before use.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>CountryCodeDictionaryBuilderクラス</summary>
    internal class CountryCodeDictionaryBuilder : CodeDictionaryBuilder<CountryCode>
    {
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<CountryCode, DocCode<CountryCode>> Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA || languageCode == LanguageCode.EN)
            {
                return new Dictionary<CountryCode, DocCode<CountryCode>>()
                {
                    { CountryCode.INVALID, new DocCode<CountryCode>(CountryCode.INVALID, "--") },
                };
            }
            return null;
        }
    }
}
