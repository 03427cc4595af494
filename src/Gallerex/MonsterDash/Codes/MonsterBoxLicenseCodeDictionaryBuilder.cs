/*
 * Maps each MonsterBoxLicenseCode to a DocCode with a display label per language. Build routes JA,
 * EN and KO to separate private builders. Each builder returns a new three-entry dictionary for
 * INVALID, LEASE and NORMAL.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    class MonsterBoxLicenseCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterBoxLicenseCode>
    {
        /// <summary>
        /// For example, Build(LanguageCode.JA) returns the dictionary from BuildJA, where LEASE is
        /// built with リース and NORMAL with 通常.
        /// </summary>
        public Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> Build(LanguageCode languageCode)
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

            // Falls through for unsupported languages and returns null, so the result must be
            // null-checked before use.
            return default(Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>);
        }

        private Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> BuildEN()
        {
            // Built via the interface type and cast back on return; the cast is valid because the
            // instance is a Dictionary.
            IDictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> dictionary =
                new Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>();

            // INVALID is present in each of the three languages with a double dash, so looking it
            // up does not throw KeyNotFoundException.
            dictionary.Add(MonsterBoxLicenseCode.INVALID, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.INVALID, "--"));
            dictionary.Add(MonsterBoxLicenseCode.LEASE, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.LEASE, "lease"));
            dictionary.Add(MonsterBoxLicenseCode.NORMAL, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.NORMAL, "normal"));
            return (Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>)dictionary;
        }

        private Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> BuildJA()
        {
            IDictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> dictionary =
                new Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>();

            dictionary.Add(MonsterBoxLicenseCode.INVALID, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.INVALID, "--"));
            dictionary.Add(MonsterBoxLicenseCode.LEASE, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.LEASE, "リース"));
            dictionary.Add(MonsterBoxLicenseCode.NORMAL, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.NORMAL, "通常"));

            return (Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>)dictionary;
        }

        private Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> BuildKO()
        {
            // Carries the same English labels as BuildEN, so the two must be edited together.
            IDictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>> dictionary =
                new Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>();

            // Adding a duplicate key here would make Add throw ArgumentException when Build runs.
            dictionary.Add(MonsterBoxLicenseCode.INVALID, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.INVALID, "--"));
            dictionary.Add(MonsterBoxLicenseCode.LEASE, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.LEASE, "lease"));
            dictionary.Add(MonsterBoxLicenseCode.NORMAL, new DocCode<MonsterBoxLicenseCode>(MonsterBoxLicenseCode.NORMAL, "normal"));
            return (Dictionary<MonsterBoxLicenseCode, DocCode<MonsterBoxLicenseCode>>)dictionary;
        }
    }
}
