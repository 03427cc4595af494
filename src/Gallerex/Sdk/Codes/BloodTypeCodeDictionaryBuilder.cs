/*
 * Builds lookup tables that map each blood type code to a display label in Japanese or English;
 * only the UNKNOWN label differs between the two languages.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>BloodTypeCodeDictionaryBuilderクラス</summary>
    internal class BloodTypeCodeDictionaryBuilder : CodeDictionaryBuilder<BloodTypeCode>{
    
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する、子クラスで持つこと。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<BloodTypeCode, DocCode<BloodTypeCode>>  Build(LanguageCode languageCode)
        {
            // Only JA and EN have tables; for any other language Build falls through to return
            // null.
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) 
            {
                return BuildEN();
            }
            // CodeContainer stores this null as the value of its blood type table property.
            return null;
        }
        
        /// <summary>同一クラスで構築するDictionaryを切り分けるメソッド</summary>
        private Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> BuildEN(){
            // Builds a fresh dictionary on each call, so a caller can change the result without
            // affecting later builds.
            Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> ret = new Dictionary<BloodTypeCode, DocCode<BloodTypeCode>>();
        
                   // Add throws on a repeated key, so each of the six codes must appear only once;
                   // INVALID maps to the "--" placeholder.
                   ret.Add(BloodTypeCode.INVALID, new DocCode<BloodTypeCode>(BloodTypeCode.INVALID, "--"));
                    ret.Add(BloodTypeCode.UNKNOWN, new DocCode<BloodTypeCode>(BloodTypeCode.UNKNOWN, "UNKNOWN"));
                    ret.Add(BloodTypeCode.A, new DocCode<BloodTypeCode>(BloodTypeCode.A, "A"));
                    ret.Add(BloodTypeCode.B, new DocCode<BloodTypeCode>(BloodTypeCode.B, "B"));
                    ret.Add(BloodTypeCode.O, new DocCode<BloodTypeCode>(BloodTypeCode.O, "O"));
                    ret.Add(BloodTypeCode.AB, new DocCode<BloodTypeCode>(BloodTypeCode.AB, "AB"));
            return ret;
        }

        private Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> BuildJA(){
            // Uses the same six keys in the same order as BuildEN, so both tables cover identical
            // codes.
            Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> ret = new Dictionary<BloodTypeCode, DocCode<BloodTypeCode>>();
        
                   ret.Add(BloodTypeCode.INVALID, new DocCode<BloodTypeCode>(BloodTypeCode.INVALID, "--"));
                    // UNKNOWN is the only entry whose label is translated; the letter types keep
                    // their Latin labels.
                    ret.Add(BloodTypeCode.UNKNOWN, new DocCode<BloodTypeCode>(BloodTypeCode.UNKNOWN, "不明"));
                    ret.Add(BloodTypeCode.A, new DocCode<BloodTypeCode>(BloodTypeCode.A, "A"));
                    ret.Add(BloodTypeCode.B, new DocCode<BloodTypeCode>(BloodTypeCode.B, "B"));
                    ret.Add(BloodTypeCode.O, new DocCode<BloodTypeCode>(BloodTypeCode.O, "O"));
                    ret.Add(BloodTypeCode.AB, new DocCode<BloodTypeCode>(BloodTypeCode.AB, "AB"));
            return ret;
        }
    }
}
