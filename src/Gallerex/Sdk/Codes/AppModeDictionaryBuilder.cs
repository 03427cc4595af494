/*
 * Builds lookup tables that map each app mode to a display label in Japanese or English, which the
 * code container stores per language.
 */
using System.Collections.Generic;

namespace Gallerex.Sdk.Codes
{
    class AppModeDictionaryBuilder : CodeDictionaryBuilder<AppMode>
    {
        /// <summary>
        /// Picks the table by language; any language other than JA or EN returns null, so callers
        /// get no table for it.
        /// </summary>
        public Dictionary<AppMode, DocCode<AppMode>> Build(LanguageCode languageCode)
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

        private Dictionary<AppMode, DocCode<AppMode>> BuildEN()
        {
            // Each call returns a new dictionary holding all five modes, with INVALID shown as
            // "--" in both languages.
            return new Dictionary<AppMode, DocCode<AppMode>>()
            {
                { AppMode.INVALID, new DocCode<AppMode>(AppMode.INVALID, "--") },
                { AppMode.SERVICE, new DocCode<AppMode>(AppMode.SERVICE, "service") },
                { AppMode.MAINTENANCE, new DocCode<AppMode>(AppMode.MAINTENANCE, "maintenance") },
                { AppMode.SCHEDULED_MAINTENANCE, new DocCode<AppMode>(AppMode.SCHEDULED_MAINTENANCE, "scheduledMaintenance") },
                { AppMode.EXTRA_MAINTENANCE, new DocCode<AppMode>(AppMode.EXTRA_MAINTENANCE, "extraMaintenance") },
            };
        }

        private Dictionary<AppMode, DocCode<AppMode>> BuildJA()
        {
            // Japanese labels for the same five keys; the key set matches BuildEN, so lookups
            // behave alike in either language.
            return new Dictionary<AppMode, DocCode<AppMode>>()
            {
                { AppMode.INVALID, new DocCode<AppMode>(AppMode.INVALID, "--") },
                { AppMode.SERVICE, new DocCode<AppMode>(AppMode.SERVICE, "サービス中") },
                { AppMode.MAINTENANCE, new DocCode<AppMode>(AppMode.MAINTENANCE, "臨時メンテナンス") },
                { AppMode.SCHEDULED_MAINTENANCE, new DocCode<AppMode>(AppMode.SCHEDULED_MAINTENANCE, "定期メインテナンス") },
                { AppMode.EXTRA_MAINTENANCE, new DocCode<AppMode>(AppMode.EXTRA_MAINTENANCE, "緊急メインテナンス") },
            };
        }
    }

}
