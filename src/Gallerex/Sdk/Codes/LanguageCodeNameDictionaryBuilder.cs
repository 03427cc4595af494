/*
 * Maps every LanguageCode value to its display name; the language argument is ignored, so each
 * call returns a new dictionary with the same contents.
 */
using System;
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>LanguageCodeNameDictionaryBuilderクラス</summary>
    internal class LanguageCodeNameDictionaryBuilder : CodeDictionaryBuilder<LanguageCode>
    {
        /// <summary>
        /// 言語コードに関係なく同じディクショナリを構築する。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コード名のディクショナリ</returns>
        public Dictionary<LanguageCode, DocCode<LanguageCode>> Build(LanguageCode languageCode)
        {
            Dictionary<LanguageCode, DocCode<LanguageCode>> ret = new Dictionary<LanguageCode, DocCode<LanguageCode>>();
            foreach (LanguageCode code in Enum.GetValues(typeof(LanguageCode)))
            {
                // INVALID gets an empty name; the others come from CodeUtil. Indexer assignment
                // lets aliased enum values overwrite each other rather than throw.
                ret[code] = new DocCode<LanguageCode>(code, code == LanguageCode.INVALID ? "" : CodeUtil.GetLanguageCodeName(code));
            }
            return ret;
        }
    }
}
