/*
 * Builds a new map from each DataStatusCode to its display label for the requested language. Build
 * picks BuildJA or BuildEN by comparing the language code. Each call fills a fresh dictionary with
 * the same three keys: INVALID, DISABLE and ENABLE. Callers can therefore change what they receive
 * without affecting other results.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>DataStatusCodeDictionaryBuilderクラス</summary>
    internal class DataStatusCodeDictionaryBuilder : CodeDictionaryBuilder<DataStatusCode>{
    
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する、子クラスで持つこと。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<DataStatusCode, DocCode<DataStatusCode>>  Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) 
            {
                return BuildEN();
            }
            // Any language other than JA or EN yields null, not an empty dictionary, so callers
            // must check the result before looking up a key.
            return null;
        }
        
        /// <summary>同一クラスで構築するDictionaryを切り分けるメソッド</summary>
        private Dictionary<DataStatusCode, DocCode<DataStatusCode>> BuildEN(){
            Dictionary<DataStatusCode, DocCode<DataStatusCode>> ret = new Dictionary<DataStatusCode, DocCode<DataStatusCode>>();
        
                   // INVALID maps to the placeholder "--" in both languages. Add throws on a
                   // repeated key, so each code may appear only once in a table.
                   ret.Add(DataStatusCode.INVALID, new DocCode<DataStatusCode>(DataStatusCode.INVALID, "--"));
                    ret.Add(DataStatusCode.DISABLE, new DocCode<DataStatusCode>(DataStatusCode.DISABLE, "DISABLE"));
                    ret.Add(DataStatusCode.ENABLE, new DocCode<DataStatusCode>(DataStatusCode.ENABLE, "ENABLE"));
            
            return ret;
        }

        private Dictionary<DataStatusCode, DocCode<DataStatusCode>> BuildJA(){
            Dictionary<DataStatusCode, DocCode<DataStatusCode>> ret = new Dictionary<DataStatusCode, DocCode<DataStatusCode>>();
        
                   // This table must keep the same keys as BuildEN, so that a lookup that works in
                   // one language also works in the other.
                   ret.Add(DataStatusCode.INVALID, new DocCode<DataStatusCode>(DataStatusCode.INVALID, "--"));
                    ret.Add(DataStatusCode.DISABLE, new DocCode<DataStatusCode>(DataStatusCode.DISABLE, "無効"));
                    ret.Add(DataStatusCode.ENABLE, new DocCode<DataStatusCode>(DataStatusCode.ENABLE, "有効"));
            
            return ret;
        }
    }
}
