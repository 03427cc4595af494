/*
 * Maps each GenderTypeCode to a label for the chosen language, dispatching in Build to BuildJA or
 * BuildEN. Other languages get null. Both builders use collection initializers, which call Add, so
 * a repeated key would throw when the dictionary is built.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    class GenderTypeCodeDictionaryBuilder : CodeDictionaryBuilder<GenderTypeCode>
    {
        public Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> Build(LanguageCode languageCode)
        {
            if (languageCode == LanguageCode.JA)
            {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN)
            {
                return BuildEN();
            }
            // Unsupported languages get null here, the same as in the other code builders.
            return null;
        }
        private Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> BuildEN()
        {
            return new Dictionary<GenderTypeCode, DocCode<GenderTypeCode>>()
            {
                { GenderTypeCode.INVALID, new DocCode<GenderTypeCode>(GenderTypeCode.INVALID, "--") },
                { GenderTypeCode.MALE, new DocCode<GenderTypeCode>(GenderTypeCode.MALE, "MALE") },
                { GenderTypeCode.FEMALE, new DocCode<GenderTypeCode>(GenderTypeCode.FEMALE, "FEMALE") },
            };
        }

        private Dictionary<GenderTypeCode, DocCode<GenderTypeCode>> BuildJA()
        {
            // Holds the same three keys as BuildEN, with MALE shown as "男" and FEMALE as "女".
            return new Dictionary<GenderTypeCode, DocCode<GenderTypeCode>>()
                {
                    { GenderTypeCode.INVALID, new DocCode<GenderTypeCode>(GenderTypeCode.INVALID, "--") },
                    { GenderTypeCode.MALE, new DocCode<GenderTypeCode>(GenderTypeCode.MALE, "男") },
                    { GenderTypeCode.FEMALE, new DocCode<GenderTypeCode>(GenderTypeCode.FEMALE, "女") },
                };
        }
    }
}
