/*
 * Supplies per-language display labels for MonsterTypeCode values as DocCode entries. Build picks
 * a private builder by LanguageCode. Each builder creates a new dictionary with three keys:
 * INVALID, ACCELERATE and HIGH_SPEED.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    class MonsterTypeCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterTypeCode>
    {
        /// <summary>
        /// For example, Build(LanguageCode.EN)[MonsterTypeCode.HIGH_SPEED] is built with "high
        /// speed", which has a space rather than an underscore, while JA yields kanji labels.
        /// </summary>
        public Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> Build(LanguageCode languageCode)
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

            // Returns null for any language other than JA, EN or KO.
            return default(Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>);
        }

        private Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> BuildEN()
        {
            // Each call allocates a new dictionary, so callers never share an instance between
            // calls.
            IDictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> dictionary =
                new Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>();

            // INVALID is included so that it resolves through the indexer rather than throwing
            // KeyNotFoundException.
            dictionary.Add(MonsterTypeCode.INVALID, new DocCode<MonsterTypeCode>(MonsterTypeCode.INVALID, "--"));
            dictionary.Add(MonsterTypeCode.ACCELERATE, new DocCode<MonsterTypeCode>(MonsterTypeCode.ACCELERATE, "accelerate"));
            dictionary.Add(MonsterTypeCode.HIGH_SPEED, new DocCode<MonsterTypeCode>(MonsterTypeCode.HIGH_SPEED, "high speed"));
            return (Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>)dictionary;
        }

        private Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> BuildJA()
        {
            IDictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> dictionary =
                new Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>();

            // The double-dash INVALID label is identical across languages.
            dictionary.Add(MonsterTypeCode.INVALID, new DocCode<MonsterTypeCode>(MonsterTypeCode.INVALID, "--"));
            dictionary.Add(MonsterTypeCode.ACCELERATE, new DocCode<MonsterTypeCode>(MonsterTypeCode.ACCELERATE, "加速"));
            dictionary.Add(MonsterTypeCode.HIGH_SPEED, new DocCode<MonsterTypeCode>(MonsterTypeCode.HIGH_SPEED, "高速"));

            return (Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>)dictionary;
        }

        private Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> BuildKO()
        {
             // The Korean output matches BuildEN string for string, so edits to the English labels
             // need repeating here.
             IDictionary<MonsterTypeCode, DocCode<MonsterTypeCode>> dictionary =
                new Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>();

            dictionary.Add(MonsterTypeCode.INVALID, new DocCode<MonsterTypeCode>(MonsterTypeCode.INVALID, "--"));
            dictionary.Add(MonsterTypeCode.ACCELERATE, new DocCode<MonsterTypeCode>(MonsterTypeCode.ACCELERATE, "accelerate"));
            dictionary.Add(MonsterTypeCode.HIGH_SPEED, new DocCode<MonsterTypeCode>(MonsterTypeCode.HIGH_SPEED, "high speed"));
            return (Dictionary<MonsterTypeCode, DocCode<MonsterTypeCode>>)dictionary;
        }
    }
}
