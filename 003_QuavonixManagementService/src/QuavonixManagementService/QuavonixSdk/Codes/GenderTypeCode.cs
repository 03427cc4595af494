using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>GenderTypeCodeDictionaryBuilderクラス</summary>
    internal class GenderTypeCodeDictionaryBuilder : CodeDictionaryBuilder<GenderTypeCode>{
    
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する、子クラスで持つこと。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<GenderTypeCode, DocCode<GenderTypeCode>>  Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) 
            {
                return BuildEN();
            }
            return null;
        }
        
        /// <summary>同一クラスで構築するDictionaryを切り分けるメソッド</summary>
        private Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> BuildEN(){
            Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> ret = new Dictionary<GenderTypeCode, DocCode<GenderTypeCode>>();
        
                   ret.Add(GenderTypeCode.INVALID, new DocCode<GenderTypeCode>(GenderTypeCode.INVALID, "--"));
                    ret.Add(GenderTypeCode.UNKNOWN, new DocCode<GenderTypeCode>(GenderTypeCode.UNKNOWN, "UNKNOWN"));
                    ret.Add(GenderTypeCode.A, new DocCode<GenderTypeCode>(GenderTypeCode.A, "A"));
                    ret.Add(GenderTypeCode.B, new DocCode<GenderTypeCode>(GenderTypeCode.B, "B"));
                    ret.Add(GenderTypeCode.O, new DocCode<GenderTypeCode>(GenderTypeCode.O, "O"));
                    ret.Add(GenderTypeCode.AB, new DocCode<GenderTypeCode>(GenderTypeCode.AB, "AB"));
            return ret;
        }

        private Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> BuildJA(){
            Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> ret = new Dictionary<GenderTypeCode, DocCode<GenderTypeCode>>();
        
                   ret.Add(GenderTypeCode.INVALID, new DocCode<GenderTypeCode>(GenderTypeCode.INVALID, "--"));
                    ret.Add(GenderTypeCode.UNKNOWN, new DocCode<GenderTypeCode>(GenderTypeCode.UNKNOWN, "不明"));
                    ret.Add(GenderTypeCode.A, new DocCode<GenderTypeCode>(GenderTypeCode.A, "A"));
                    ret.Add(GenderTypeCode.B, new DocCode<GenderTypeCode>(GenderTypeCode.B, "B"));
                    ret.Add(GenderTypeCode.O, new DocCode<GenderTypeCode>(GenderTypeCode.O, "O"));
                    ret.Add(GenderTypeCode.AB, new DocCode<GenderTypeCode>(GenderTypeCode.AB, "AB"));
            return ret;
        }
    }
}
