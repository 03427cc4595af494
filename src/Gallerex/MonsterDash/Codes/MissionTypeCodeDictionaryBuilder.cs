/*
 * Maps each MissionTypeCode to a DocCode holding a display label for Japanese, English or Korean.
 * Build selects one of three private builders by LanguageCode. Each builder returns a new
 * dictionary with six entries: INVALID shown as a double dash, then NORMAL, EVENT, DAILY, WEEKLY
 * and SEASON.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    class MissionTypeCodeDictionaryBuilder : CodeDictionaryBuilder<MissionTypeCode>
    {
        /// <summary>
        /// JA yields the Japanese labels, while EN and KO both yield lowercase English words. For
        /// example, Build(LanguageCode.KO)[MissionTypeCode.DAILY] is built with "daily".
        /// </summary>
        public Dictionary<MissionTypeCode, DocCode<MissionTypeCode>> Build(LanguageCode languageCode)
        {
            switch (languageCode)
            {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Languages outside the three cases get null rather than an empty dictionary or a
            // fallback language.
            return default(Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>);
        }

        private Dictionary<MissionTypeCode, DocCode<MissionTypeCode>> BuildEN()
        {
            // Declared as IDictionary but constructed as Dictionary, which is what lets the final
            // cast succeed.
            IDictionary<MissionTypeCode, DocCode<MissionTypeCode>> dictionary =
                new Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>();

            // INVALID gets the same double-dash label in every language, so looking up INVALID
            // with the indexer succeeds instead of throwing KeyNotFoundException.
            dictionary.Add(MissionTypeCode.INVALID, new DocCode<MissionTypeCode>(MissionTypeCode.INVALID, "--"));
            dictionary.Add(MissionTypeCode.NORMAL, new DocCode<MissionTypeCode>(MissionTypeCode.NORMAL, "normal"));
            dictionary.Add(MissionTypeCode.EVENT, new DocCode<MissionTypeCode>(MissionTypeCode.EVENT, "event"));
            dictionary.Add(MissionTypeCode.DAILY, new DocCode<MissionTypeCode>(MissionTypeCode.DAILY, "daily"));
            dictionary.Add(MissionTypeCode.WEEKLY, new DocCode<MissionTypeCode>(MissionTypeCode.WEEKLY, "weekly"));
            dictionary.Add(MissionTypeCode.SEASON, new DocCode<MissionTypeCode>(MissionTypeCode.SEASON, "season"));
            return (Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>)dictionary;
        }

        /// <summary>
        /// Only this builder supplies Japanese labels; its keys and their order match BuildEN.
        /// </summary>
        private Dictionary<MissionTypeCode, DocCode<MissionTypeCode>> BuildJA()
        {
            IDictionary<MissionTypeCode, DocCode<MissionTypeCode>> dictionary =
                new Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>();

            dictionary.Add(MissionTypeCode.INVALID, new DocCode<MissionTypeCode>(MissionTypeCode.INVALID, "--"));
            dictionary.Add(MissionTypeCode.NORMAL, new DocCode<MissionTypeCode>(MissionTypeCode.NORMAL, "ノーマル"));
            dictionary.Add(MissionTypeCode.EVENT, new DocCode<MissionTypeCode>(MissionTypeCode.EVENT, "イベント"));
            dictionary.Add(MissionTypeCode.DAILY, new DocCode<MissionTypeCode>(MissionTypeCode.DAILY, "デイリー"));
            dictionary.Add(MissionTypeCode.WEEKLY, new DocCode<MissionTypeCode>(MissionTypeCode.WEEKLY, "ウィークリー"));
            dictionary.Add(MissionTypeCode.SEASON, new DocCode<MissionTypeCode>(MissionTypeCode.SEASON, "シーズン"));
            return (Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>)dictionary;
        }

        /// <summary>
        /// The Korean dictionary reuses the English label strings verbatim, so any change to the EN
        /// wording must be repeated here to keep the two in step.
        /// </summary>
        private Dictionary<MissionTypeCode, DocCode<MissionTypeCode>> BuildKO()
        {
            IDictionary<MissionTypeCode, DocCode<MissionTypeCode>> dictionary =
                new Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>();

            dictionary.Add(MissionTypeCode.INVALID, new DocCode<MissionTypeCode>(MissionTypeCode.INVALID, "--"));
            dictionary.Add(MissionTypeCode.NORMAL, new DocCode<MissionTypeCode>(MissionTypeCode.NORMAL, "normal"));
            dictionary.Add(MissionTypeCode.EVENT, new DocCode<MissionTypeCode>(MissionTypeCode.EVENT, "event"));
            dictionary.Add(MissionTypeCode.DAILY, new DocCode<MissionTypeCode>(MissionTypeCode.DAILY, "daily"));
            dictionary.Add(MissionTypeCode.WEEKLY, new DocCode<MissionTypeCode>(MissionTypeCode.WEEKLY, "weekly"));
            dictionary.Add(MissionTypeCode.SEASON, new DocCode<MissionTypeCode>(MissionTypeCode.SEASON, "season"));
            return (Dictionary<MissionTypeCode, DocCode<MissionTypeCode>>)dictionary;
        }
    }
}
