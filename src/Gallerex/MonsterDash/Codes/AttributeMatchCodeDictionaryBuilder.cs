/*
 * Maps each AttributeMatchCode to a DocCode carrying its display label, building a fresh
 * dictionary per requested language. Build dispatches on the LanguageCode to one of three private
 * builders. All three produce the same seven entries: INVALID labelled with a dash string, and
 * POOR through BEST labelled with the fullwidth digits one to six in ascending order.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    class AttributeMatchCodeDictionaryBuilder : CodeDictionaryBuilder<AttributeMatchCode>
    {
        /// <summary>
        /// Returns a newly allocated dictionary on every call, so a caller may change its copy
        /// without affecting later calls. For example, Build(LanguageCode.EN) reaches BuildEN and
        /// yields seven entries keyed INVALID to BEST.
        /// </summary>
        public Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> Build(LanguageCode languageCode)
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

            // Any LanguageCode other than JA, EN or KO falls through the switch and yields null,
            // the default of a reference type, so callers must check the result before indexing.
            return default(Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>);
        }

        private Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> BuildEN()
        {
            // Filled through the IDictionary interface; the cast on return succeeds because the
            // underlying object is a Dictionary.
            IDictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> dictionary =
                new Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>();

            dictionary.Add(AttributeMatchCode.INVALID, new DocCode<AttributeMatchCode>(AttributeMatchCode.INVALID, "----"));
            // Labels are fullwidth digits, not ASCII, so comparing against "1" does not match "１".
            // Each step up from POOR adds one, so GOOD gets the fourth digit, ４.
            dictionary.Add(AttributeMatchCode.POOR, new DocCode<AttributeMatchCode>(AttributeMatchCode.POOR, "１"));
            dictionary.Add(AttributeMatchCode.CHEAP, new DocCode<AttributeMatchCode>(AttributeMatchCode.CHEAP, "２"));
            dictionary.Add(AttributeMatchCode.NORMAL, new DocCode<AttributeMatchCode>(AttributeMatchCode.NORMAL, "３"));
            dictionary.Add(AttributeMatchCode.GOOD, new DocCode<AttributeMatchCode>(AttributeMatchCode.GOOD, "４"));
            dictionary.Add(AttributeMatchCode.BETTER, new DocCode<AttributeMatchCode>(AttributeMatchCode.BETTER, "５"));
            dictionary.Add(AttributeMatchCode.BEST, new DocCode<AttributeMatchCode>(AttributeMatchCode.BEST, "６"));
            return (Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>)dictionary;
        }

        /// <summary>
        /// Builds exactly the same keys and labels as BuildEN, so the rank digits do not change
        /// with the language.
        /// </summary>
        private Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> BuildJA()
        {
            IDictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> dictionary =
                new Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>();

            dictionary.Add(AttributeMatchCode.INVALID, new DocCode<AttributeMatchCode>(AttributeMatchCode.INVALID, "----"));
            dictionary.Add(AttributeMatchCode.POOR, new DocCode<AttributeMatchCode>(AttributeMatchCode.POOR, "１"));
            dictionary.Add(AttributeMatchCode.CHEAP, new DocCode<AttributeMatchCode>(AttributeMatchCode.CHEAP, "２"));
            dictionary.Add(AttributeMatchCode.NORMAL, new DocCode<AttributeMatchCode>(AttributeMatchCode.NORMAL, "３"));
            dictionary.Add(AttributeMatchCode.GOOD, new DocCode<AttributeMatchCode>(AttributeMatchCode.GOOD, "４"));
            dictionary.Add(AttributeMatchCode.BETTER, new DocCode<AttributeMatchCode>(AttributeMatchCode.BETTER, "５"));
            dictionary.Add(AttributeMatchCode.BEST, new DocCode<AttributeMatchCode>(AttributeMatchCode.BEST, "６"));
            return (Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>)dictionary;
        }

        /// <summary>
        /// Same seven entries as the other two builders. Add throws ArgumentException if a key is
        /// added twice, so each code must appear only once.
        /// </summary>
        private Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> BuildKO()
        {
           IDictionary<AttributeMatchCode, DocCode<AttributeMatchCode>> dictionary =
                new Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>();

            dictionary.Add(AttributeMatchCode.INVALID, new DocCode<AttributeMatchCode>(AttributeMatchCode.INVALID, "----"));
            dictionary.Add(AttributeMatchCode.POOR, new DocCode<AttributeMatchCode>(AttributeMatchCode.POOR, "１"));
            dictionary.Add(AttributeMatchCode.CHEAP, new DocCode<AttributeMatchCode>(AttributeMatchCode.CHEAP, "２"));
            dictionary.Add(AttributeMatchCode.NORMAL, new DocCode<AttributeMatchCode>(AttributeMatchCode.NORMAL, "３"));
            dictionary.Add(AttributeMatchCode.GOOD, new DocCode<AttributeMatchCode>(AttributeMatchCode.GOOD, "４"));
            dictionary.Add(AttributeMatchCode.BETTER, new DocCode<AttributeMatchCode>(AttributeMatchCode.BETTER, "５"));
            dictionary.Add(AttributeMatchCode.BEST, new DocCode<AttributeMatchCode>(AttributeMatchCode.BEST, "６"));
            return (Dictionary<AttributeMatchCode, DocCode<AttributeMatchCode>>)dictionary;
        }
    }
}
