using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    class BloodTypeCodeDictionaryBuilder : CodeDictionaryBuilder<BloodTypeCode>
    {
        public Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> Build(LanguageCode languageCode)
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
        private Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> BuildEN()
        {
            return new Dictionary<BloodTypeCode, DocCode<BloodTypeCode>>()
            {
                { BloodTypeCode.INVALID, new DocCode<BloodTypeCode>(BloodTypeCode.INVALID, "--") },
                { BloodTypeCode.MALE, new DocCode<BloodTypeCode>(BloodTypeCode.MALE, "MALE") },
                { BloodTypeCode.FEMALE, new DocCode<BloodTypeCode>(BloodTypeCode.FEMALE, "FEMALE") },
            };
        }

        private Dictionary<BloodTypeCode, DocCode<BloodTypeCode>> BuildJA()
        {
            return new Dictionary<BloodTypeCode, DocCode<BloodTypeCode>>()
                {
                    { BloodTypeCode.INVALID, new DocCode<BloodTypeCode>(BloodTypeCode.INVALID, "--") },
                    { BloodTypeCode.MALE, new DocCode<BloodTypeCode>(BloodTypeCode.MALE, "男") },
                    { BloodTypeCode.FEMALE, new DocCode<BloodTypeCode>(BloodTypeCode.FEMALE, "女") },
                };
        }
    }
}
