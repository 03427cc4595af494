/*
 * Maps each DayOfWeekCode to a day name in Japanese or English for display. Build dispatches on
 * the language code to BuildJA or BuildEN and returns null for any other language. Each builder
 * fills a new dictionary with INVALID plus the seven days from Sunday to Saturday. English names
 * are lower case, while Japanese names use the full 曜日 form. INVALID shows "--" in both.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    /// <summary>DayOfWeekCodeDictionaryBuilderクラス</summary>
    internal class DayOfWeekCodeDictionaryBuilder : CodeDictionaryBuilder<DayOfWeekCode>{
    
        /// <summary>
        /// 言語コードに沿ったディクショナリを構築する、子クラスで持つこと。
        /// </summary>
        /// <param name="languageCode">言語ID</param>
        /// <returns>言語コードに沿ったディクショナリ</returns>
        public Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>>  Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) 
            {
                return BuildEN();
            }
            // Null, not an empty dictionary, is what an unsupported language gets, so the caller
            // has to test for it.
            return null;
        }
        
        /// <summary>同一クラスで構築するDictionaryを切り分けるメソッド</summary>
        private Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>> BuildEN(){
            Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>> ret = new Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>>();
        
                   // Both builders must add the same eight keys. A code missing from one language
                   // would make looking it up with the indexer throw KeyNotFoundException only in
                   // that language.
                   ret.Add(DayOfWeekCode.INVALID, new DocCode<DayOfWeekCode>(DayOfWeekCode.INVALID, "--"));
                    ret.Add(DayOfWeekCode.SUNDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.SUNDAY, "sunday"));
                    ret.Add(DayOfWeekCode.MONDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.MONDAY, "monday"));
                    ret.Add(DayOfWeekCode.TUESDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.TUESDAY, "tuesday"));
                    ret.Add(DayOfWeekCode.WEDNESDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.WEDNESDAY, "wednesday"));
                    ret.Add(DayOfWeekCode.THURSDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.THURSDAY, "thursday"));
                    ret.Add(DayOfWeekCode.FRIDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.FRIDAY, "friday"));
                    ret.Add(DayOfWeekCode.SATURDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.SATURDAY, "saturday"));
            return ret;
        }

        private Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>> BuildJA(){
            Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>> ret = new Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>>();
        
                   // The Japanese labels pair with the English ones key for key; for example,
                   // MONDAY gives "monday" in English and "月曜日" here.
                   ret.Add(DayOfWeekCode.INVALID, new DocCode<DayOfWeekCode>(DayOfWeekCode.INVALID, "--"));
                    ret.Add(DayOfWeekCode.SUNDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.SUNDAY, "日曜日"));
                    ret.Add(DayOfWeekCode.MONDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.MONDAY, "月曜日"));
                    ret.Add(DayOfWeekCode.TUESDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.TUESDAY, "火曜日"));
                    ret.Add(DayOfWeekCode.WEDNESDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.WEDNESDAY, "水曜日"));
                    ret.Add(DayOfWeekCode.THURSDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.THURSDAY, "木曜日"));
                    ret.Add(DayOfWeekCode.FRIDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.FRIDAY, "金曜日"));
                    ret.Add(DayOfWeekCode.SATURDAY, new DocCode<DayOfWeekCode>(DayOfWeekCode.SATURDAY, "土曜日"));
            return ret;
        }
    }
}
