/*
 * Caches one set of code-to-label tables per language. GetCodeContainer creates a container the
 * first time a language is requested, and the constructor runs Setup to fill every table property
 * from its builder. Later calls for that language return the same instance. The properties have
 * private setters, so the tables stay fixed once Setup finishes.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    public sealed class CodeContainer
    {
        /// <summary>
        /// Static cache shared by all callers; entries are added here and never removed.
        /// </summary>
        private static Dictionary<LanguageCode, CodeContainer> codeContainerDictionary =
            new Dictionary<LanguageCode, CodeContainer>();


        /// <summary>
        /// Example: two calls with LanguageCode.JA build one container on the first call and return
        /// that same object on the second.
        /// </summary>
        public static CodeContainer GetCodeContainer(LanguageCode languageCode)
        {
            if (!codeContainerDictionary.ContainsKey(languageCode))
            {
                codeContainerDictionary[languageCode] = new CodeContainer(languageCode);
            }
            return codeContainerDictionary[languageCode];
        }
        #region プロパティ

        /// <summary>
        /// A table may be null when its builder has no table for the language; the AppMode and
        /// BloodType builders return null outside JA and EN.
        /// </summary>
        public Dictionary<AppMode, DocCode<AppMode>> AppModeDictionary { get; private set; }
        public Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> BloodTypeCodeDictionary { get; private set; }
        public Dictionary<CountryCode, DocCode<CountryCode>> CountryCodeDictionary { get; private set; }
        public Dictionary<DataStatusCode, DocCode<DataStatusCode>> DataStatusCodeDictionary { get; private set; }
        public Dictionary<DataStatusCode, DocCode<DataStatusCode>> DataStatusCodeShortDictionary { get; private set; }
        public Dictionary<DayOfWeekCode, DocCode<DayOfWeekCode>> DayOfWeekCodeDictionary { get; private set; }
        public Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> GenderTypeCodeDictionary { get; private set; }
        public Dictionary<LanguageCode, DocCode<LanguageCode>> LanguageCodeDictionary { get; private set; }
        public Dictionary<PlatformCode, DocCode<PlatformCode>> PlatformCodeDictionary { get; private set; }
        public Dictionary<LanguageCode, DocCode<LanguageCode>> LanguageCodeNameDictionary { get; private set; }
        public Dictionary<PlatformCode, DocCode<PlatformCode>> PlatformCodeNameDictionary { get; private set; }

        #endregion

        /// <summary>
        /// Private so containers come only from GetCodeContainer, which keeps one per language.
        /// </summary>
        private CodeContainer(LanguageCode languageCode)
        {
            Setup(languageCode);
        }

        /// <summary>
        /// Each builder is created fresh and dropped after one Build call; the order of assignments
        /// does not matter because no table reads another.
        /// </summary>
        private void Setup(LanguageCode languageCode)
        {
            AppModeDictionary = new AppModeDictionaryBuilder().Build(languageCode);
            BloodTypeCodeDictionary = new BloodTypeCodeDictionaryBuilder().Build(languageCode);
            CountryCodeDictionary = new CountryCodeDictionaryBuilder().Build(languageCode);
            DataStatusCodeDictionary = new DataStatusCodeDictionaryBuilder().Build(languageCode);
            DataStatusCodeShortDictionary = new DataStatusCodeShortDictionaryBuilder().Build(languageCode);
            DayOfWeekCodeDictionary = new DayOfWeekCodeDictionaryBuilder().Build(languageCode);
            GenderTypeCodeDictionary = new GenderTypeCodeDictionaryBuilder().Build(languageCode);
            LanguageCodeDictionary = new LanguageCodeDictionaryBuilder().Build(languageCode);
            PlatformCodeDictionary = new PlatformCodeDictionaryBuilder().Build(languageCode);
            LanguageCodeNameDictionary = new LanguageCodeNameDictionaryBuilder().Build(languageCode);
            PlatformCodeNameDictionary = new PlatformCodeNameDictionaryBuilder().Build(languageCode);
        }
    }
}
