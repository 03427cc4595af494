/*
 * Turns a LanguageCode into a map from each MonsterPowerUpTypeCode to a DocCode that holds the
 * code and its label. Build picks BuildJA, BuildEN or BuildKO. Each adds the five keys INVALID,
 * NONE, SPEED, STAMINA and SP_ST to a new dictionary before returning it. Because nothing is
 * cached, every call allocates and fills a fresh map.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes {
    // MonsterPowerUpTypeCode
    class MonsterPowerUpTypeCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterPowerUpTypeCode> {
        /// <summary>
        /// Exactly one of the three branches runs for JA, EN or KO. The method holds no state, so
        /// repeated calls with the same language give maps with the same keys and labels but
        /// separate instances.
        /// </summary>
        public Dictionary<MonsterPowerUpTypeCode, DocCode<MonsterPowerUpTypeCode>> Build(LanguageCode languageCode) {
            if (languageCode == LanguageCode.JA) {
                return BuildJA();
            }
            else if (languageCode == LanguageCode.EN) {
                return BuildEN();
            }
            else if (languageCode == LanguageCode.KO) {
                return BuildKO();
            }
            else {
                // Any other language gets null instead of a map.
                return null;
            }
        }

        private Dictionary<MonsterPowerUpTypeCode, DocCode<MonsterPowerUpTypeCode>> BuildEN() {
            Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>> codes =
                new Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>>();
            codes.Add(MonsterPowerUpTypeCode.INVALID, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.INVALID, "--"));
            codes.Add(MonsterPowerUpTypeCode.NONE, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.NONE, "none"));
            codes.Add(MonsterPowerUpTypeCode.SPEED, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SPEED, "speed"));
            codes.Add(MonsterPowerUpTypeCode.STAMINA, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.STAMINA, "stamina"));
            // SP_ST is added last. Dictionary.Add would throw ArgumentException if any of these
            // five keys were repeated.
            codes.Add(MonsterPowerUpTypeCode.SP_ST, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SP_ST, "sp & st"));

            return codes;
        }

        /// <summary>
        /// Same five keys as BuildEN, with Japanese labels in place of the English ones.
        /// </summary>
        private Dictionary<MonsterPowerUpTypeCode, DocCode<MonsterPowerUpTypeCode>> BuildJA() {
            Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>> codes =
                new Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>>();
            codes.Add(MonsterPowerUpTypeCode.INVALID, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.INVALID, "--"));
            codes.Add(MonsterPowerUpTypeCode.NONE, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.NONE, "なし"));
            codes.Add(MonsterPowerUpTypeCode.SPEED, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SPEED, "スピード強化用"));
            codes.Add(MonsterPowerUpTypeCode.STAMINA, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.STAMINA, "スタミナ強化用"));
            codes.Add(MonsterPowerUpTypeCode.SP_ST, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SP_ST, "スピスタ強化用"));

            return codes;
        }

        /// <summary>
        /// Holds the English strings from BuildEN under the KO language, in its own dictionary.
        /// </summary>
        private Dictionary<MonsterPowerUpTypeCode, DocCode<MonsterPowerUpTypeCode>> BuildKO() {
            Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>> codes =
                new Dictionary<MonsterPowerUpTypeCode,DocCode<MonsterPowerUpTypeCode>>();
            codes.Add(MonsterPowerUpTypeCode.INVALID, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.INVALID, "--"));
            codes.Add(MonsterPowerUpTypeCode.NONE, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.NONE, "none"));
            codes.Add(MonsterPowerUpTypeCode.SPEED, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SPEED, "speed"));
            codes.Add(MonsterPowerUpTypeCode.STAMINA, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.STAMINA, "stamina"));
            codes.Add(MonsterPowerUpTypeCode.SP_ST, new DocCode<MonsterPowerUpTypeCode>(MonsterPowerUpTypeCode.SP_ST, "sp & st"));

            return codes;
        }
    }
}
