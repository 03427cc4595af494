/*
 * Builds a per-language lookup from each CourseTypeCode to a DocCode that carries the same code
 * and its display label. Build picks one of three private table builders by LanguageCode. Each
 * builder creates a fresh dictionary on every call, so no state is shared and a caller can change
 * what it receives without affecting later calls. INVALID maps to "--" in all three tables.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    internal class CourseTypeCodeDictionaryBuilder : CodeDictionaryBuilder<CourseTypeCode> {
        /// <summary>
        /// Returns null for any LanguageCode other than JA, EN or KO, so callers must check the
        /// result before looking up labels.
        /// </summary>
        public Dictionary<CourseTypeCode, DocCode<CourseTypeCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            } else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            } else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            return null;
        }

        private Dictionary<CourseTypeCode, DocCode<CourseTypeCode>> BuildEN() {
            var dic = new Dictionary<CourseTypeCode, DocCode<CourseTypeCode>>();
            // Dictionary.Add throws on a repeated key, so listing the same CourseTypeCode twice
            // fails the build at run time instead of overwriting the entry.
            dic.Add(CourseTypeCode.INVALID, new DocCode<CourseTypeCode>(CourseTypeCode.INVALID, "--"));
            dic.Add(CourseTypeCode.NORMAL, new DocCode<CourseTypeCode>(CourseTypeCode.NORMAL, "normal"));
            dic.Add(CourseTypeCode.GENERATE, new DocCode<CourseTypeCode>(CourseTypeCode.GENERATE, "generate"));
            return dic;
        }

        private Dictionary<CourseTypeCode, DocCode<CourseTypeCode>> BuildJA() {
            var dic = new Dictionary<CourseTypeCode, DocCode<CourseTypeCode>>();
            dic.Add(CourseTypeCode.INVALID, new DocCode<CourseTypeCode>(CourseTypeCode.INVALID, "--"));
            dic.Add(CourseTypeCode.NORMAL, new DocCode<CourseTypeCode>(CourseTypeCode.NORMAL, "通常"));
            dic.Add(CourseTypeCode.GENERATE, new DocCode<CourseTypeCode>(CourseTypeCode.GENERATE, "自動生成"));
            return dic;
        }

        /// <summary>
        /// Carries the same English labels as BuildEN.
        /// </summary>
        private Dictionary<CourseTypeCode, DocCode<CourseTypeCode>> BuildKO() {
            var dic = new Dictionary<CourseTypeCode, DocCode<CourseTypeCode>>();
            dic.Add(CourseTypeCode.INVALID, new DocCode<CourseTypeCode>(CourseTypeCode.INVALID, "--"));
            dic.Add(CourseTypeCode.NORMAL, new DocCode<CourseTypeCode>(CourseTypeCode.NORMAL, "normal"));
            dic.Add(CourseTypeCode.GENERATE, new DocCode<CourseTypeCode>(CourseTypeCode.GENERATE, "generate"));
            return dic;
        }
    }
}
