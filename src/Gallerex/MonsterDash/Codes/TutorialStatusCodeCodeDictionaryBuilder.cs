/*
 * Builds a lookup from each TutorialStatusCode to a DocCode pairing that code with a label for the
 * requested language. Build routes JA, EN and KO to their own private builders. Each builder
 * allocates and fills a new three-entry dictionary per call, and other languages get null. The
 * tables share keys and differ only in label text.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    internal class TutorialStatusCodeCodeDictionaryBuilder : CodeDictionaryBuilder<TutorialStatusCode> {
        /// <summary>
        /// Example: Build(LanguageCode.JA) runs BuildJA and returns three entries, with INVALID
        /// labelled "--". The branches are checked in JA, EN, KO order but are mutually exclusive,
        /// so the order does not change the result.
        /// </summary>
        public Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            } else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            } else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            return null;
        }

        private Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>> BuildEN() {
            var dic = new Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>>();
            // Apart from INVALID, the EN labels are the enum member names lower-cased with
            // underscores turned into spaces; for example, TUTORIAL_RACESERIES_END becomes
            // "tutorial raceseries end".
            dic.Add(TutorialStatusCode.INVALID, new DocCode<TutorialStatusCode>(TutorialStatusCode.INVALID, "--"));
            dic.Add(TutorialStatusCode.TUTORIAL_RACESERIES_END, new DocCode<TutorialStatusCode>(TutorialStatusCode.TUTORIAL_RACESERIES_END, "tutorial raceseries end"));
            dic.Add(TutorialStatusCode.COMPLETE, new DocCode<TutorialStatusCode>(TutorialStatusCode.COMPLETE, "complete"));
            return dic;
        }

        private Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>> BuildJA() {
            var dic = new Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>>();
            dic.Add(TutorialStatusCode.INVALID, new DocCode<TutorialStatusCode>(TutorialStatusCode.INVALID, "--"));
            dic.Add(TutorialStatusCode.TUTORIAL_RACESERIES_END, new DocCode<TutorialStatusCode>(TutorialStatusCode.TUTORIAL_RACESERIES_END, "チュートリアル大会終了"));
            dic.Add(TutorialStatusCode.COMPLETE, new DocCode<TutorialStatusCode>(TutorialStatusCode.COMPLETE, "完了"));
            return dic;
        }

        private Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>> BuildKO() {
            var dic = new Dictionary<TutorialStatusCode, DocCode<TutorialStatusCode>>();
            // KO reuses the EN label text unchanged.
            dic.Add(TutorialStatusCode.INVALID, new DocCode<TutorialStatusCode>(TutorialStatusCode.INVALID, "--"));
            dic.Add(TutorialStatusCode.TUTORIAL_RACESERIES_END, new DocCode<TutorialStatusCode>(TutorialStatusCode.TUTORIAL_RACESERIES_END, "tutorial raceseries end"));
            dic.Add(TutorialStatusCode.COMPLETE, new DocCode<TutorialStatusCode>(TutorialStatusCode.COMPLETE, "complete"));
            return dic;
        }
    }
}
