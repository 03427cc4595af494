/*
 * Holds two map builders for PlatformCode. The first gives display labels per language; JA and EN
 * share the same text, INVALID is shown as "----", and any other language gets null. The second
 * ignores the language and gives bare platform names, mapping both INVALID and UNKNOWN to empty
 * strings. Each call of either builder creates a new dictionary.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Gallerex.Sdk.Codes
{
    /// <summary>PlatformCodeDictionaryBuilderクラス</summary>
    internal class PlatformCodeDictionaryBuilder : CodeDictionaryBuilder<PlatformCode>{
    
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する、子クラスで持つこと。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<PlatformCode, DocCode<PlatformCode>>  Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) 
            {
                return BuildEN();
            }
            // Any language but JA or EN gets null rather than a table.
            return null;
        }
        
        /// <summary>同一クラスで構築するDictionaryを切り分けるメソッド</summary>
        private Dictionary<PlatformCode, DocCode<PlatformCode>> BuildEN(){
            Dictionary<PlatformCode, DocCode<PlatformCode>> ret = new Dictionary<PlatformCode, DocCode<PlatformCode>>();
        
                   ret.Add(PlatformCode.INVALID, new DocCode<PlatformCode>(PlatformCode.INVALID, "----"));
                    ret.Add(PlatformCode.IPHONE, new DocCode<PlatformCode>(PlatformCode.IPHONE, "iPhone"));
                    ret.Add(PlatformCode.ANDROID, new DocCode<PlatformCode>(PlatformCode.ANDROID, "Android"));
                    ret.Add(PlatformCode.UNKNOWN, new DocCode<PlatformCode>(PlatformCode.UNKNOWN, "unknown"));
            
            return ret;
        }

        private Dictionary<PlatformCode, DocCode<PlatformCode>> BuildJA(){
            // BuildJA repeats the English text instead of calling BuildEN, so the two tables must
            // be edited together to stay alike.
            Dictionary<PlatformCode, DocCode<PlatformCode>> ret = new Dictionary<PlatformCode, DocCode<PlatformCode>>();
        
                   ret.Add(PlatformCode.INVALID, new DocCode<PlatformCode>(PlatformCode.INVALID, "----"));
                    ret.Add(PlatformCode.IPHONE, new DocCode<PlatformCode>(PlatformCode.IPHONE, "iPhone"));
                    ret.Add(PlatformCode.ANDROID, new DocCode<PlatformCode>(PlatformCode.ANDROID, "Android"));
                    ret.Add(PlatformCode.UNKNOWN, new DocCode<PlatformCode>(PlatformCode.UNKNOWN, "unknown"));
            
            return ret;
        }
    }

    /// <summary>PlatformCodeNameDictionaryBuilderクラス</summary>
    internal class PlatformCodeNameDictionaryBuilder : CodeDictionaryBuilder<PlatformCode>{
    
        /// <summary>
        /// 言語コードに関係なく同じディクショナリを構築する。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>プラットフォーム名のディクショナリ</returns>
        public Dictionary<PlatformCode, DocCode<PlatformCode>>  Build(LanguageCode languageCode)
        {
            // languageCode is never read, so every call returns an equal table whatever language
            // is passed.
            Dictionary<PlatformCode, DocCode<PlatformCode>> ret = new Dictionary<PlatformCode, DocCode<PlatformCode>>();

                   // INVALID and UNKNOWN both map to an empty name, so callers get nothing to show
                   // for them rather than a placeholder such as "----".
                   ret.Add(PlatformCode.INVALID, new DocCode<PlatformCode>(PlatformCode.INVALID, ""));
                    ret.Add(PlatformCode.IPHONE, new DocCode<PlatformCode>(PlatformCode.INVALID, "iPhone"));
                    ret.Add(PlatformCode.ANDROID, new DocCode<PlatformCode>(PlatformCode.INVALID, "Android"));
                    ret.Add(PlatformCode.UNKNOWN, new DocCode<PlatformCode>(PlatformCode.INVALID, ""));

            return ret;
        }
    }

}
