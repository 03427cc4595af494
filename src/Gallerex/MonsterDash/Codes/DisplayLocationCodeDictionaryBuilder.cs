/*
 * Maps each DisplayLocationCode to a DocCode label for a requested language; the enum names this
 * class in its CodeDictionaryBuilder attribute. Build picks one of three private builders by
 * LanguageCode. Each builder allocates a new dictionary on every call, so callers that want to
 * reuse the labels must keep the result themselves. All three dictionaries hold an entry for every
 * enum member, INVALID included, so a lookup with any defined code succeeds.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>表示場所コードディクショナリビルダー</summary>
    class DisplayLocationCodeDictionaryBuilder : CodeDictionaryBuilder<DisplayLocationCode>
    {
        /// <inheritdoc/>
        public Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>>
            Build(LanguageCode languageCode)
        {
            // Checks run in the order JA, EN, KO, and each one returns at once, so at most one
            // builder runs per call.
            if (languageCode == LanguageCode.JA)
                return BuildJA();
            if (languageCode == LanguageCode.EN)
                return BuildEN();
            if (languageCode == LanguageCode.KO)
                return BuildKO();

            // Any language other than the three checked falls through to null, so callers must
            // test the result before indexing into it.
            return null;
        }

        /// <summary>
        /// English labels; INVALID maps to "--" here, as it does in the other two builders.
        /// </summary>
        private Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>> BuildEN()
        {
            // The collection initializer calls Add for each pair, so a repeated key would throw
            // ArgumentException when the dictionary is built rather than overwrite the earlier
            // entry.
            return new Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>>()
            {
                { DisplayLocationCode.INVALID, new DocCode<DisplayLocationCode>(DisplayLocationCode.INVALID, "--") },
                { DisplayLocationCode.HOME, new DocCode<DisplayLocationCode>(DisplayLocationCode.HOME, "home") },
                { DisplayLocationCode.RACE, new DocCode<DisplayLocationCode>(DisplayLocationCode.RACE, "race top") },
                { DisplayLocationCode.MONSTER, new DocCode<DisplayLocationCode>(DisplayLocationCode.MONSTER, "monster top") },
                { DisplayLocationCode.SHOP, new DocCode<DisplayLocationCode>(DisplayLocationCode.SHOP, "shop top") },
                { DisplayLocationCode.GACHA, new DocCode<DisplayLocationCode>(DisplayLocationCode.GACHA, "gacha top") },
                { DisplayLocationCode.FRIEND, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND, "friend top") },
                { DisplayLocationCode.OTHERS, new DocCode<DisplayLocationCode>(DisplayLocationCode.OTHERS, "others top") },
                { DisplayLocationCode.FRIEND_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND_MATCH, "friend match top") },
                { DisplayLocationCode.PARTY_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.PARTY_MATCH, "party match top") },
            };
        }

        /// <summary>
        /// Japanese labels that match the enum's own summary texts, for example HOME to ホーム画面.
        /// </summary>
        private Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>> BuildJA()
        {
            // A new DisplayLocationCode member needs a matching line here and in BuildEN and
            // BuildKO; otherwise indexing the returned dictionary with that code throws
            // KeyNotFoundException.
            return new Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>>()
            {
                { DisplayLocationCode.INVALID, new DocCode<DisplayLocationCode>(DisplayLocationCode.INVALID, "--") },
                { DisplayLocationCode.HOME, new DocCode<DisplayLocationCode>(DisplayLocationCode.HOME, "ホーム画面") },
                { DisplayLocationCode.RACE, new DocCode<DisplayLocationCode>(DisplayLocationCode.RACE, "レース画面TOP") },
                { DisplayLocationCode.MONSTER, new DocCode<DisplayLocationCode>(DisplayLocationCode.MONSTER, "モンスター画面TOP") },
                { DisplayLocationCode.SHOP, new DocCode<DisplayLocationCode>(DisplayLocationCode.SHOP, "ショップ画面TOP") },
                { DisplayLocationCode.GACHA, new DocCode<DisplayLocationCode>(DisplayLocationCode.GACHA, "ガチャ画面TOP") },
                { DisplayLocationCode.FRIEND, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND, "フレンド画面TOP") },
                { DisplayLocationCode.OTHERS, new DocCode<DisplayLocationCode>(DisplayLocationCode.OTHERS, "その他画面TOP") },
                { DisplayLocationCode.FRIEND_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND_MATCH, "友達とプレイ画面TOP") },
                { DisplayLocationCode.PARTY_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.PARTY_MATCH, "協力プレイ画面TOP") },
            };
        }

        /// <summary>
        /// Returned for LanguageCode.KO; its label strings are the same as those in BuildEN.
        /// </summary>
        private Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>> BuildKO()
        {
            // Each DocCode repeats its own key as the first argument, so the key and the DocCode
            // code must be kept in step when a line is edited.
            return new Dictionary<DisplayLocationCode, DocCode<DisplayLocationCode>>()
            {
                { DisplayLocationCode.INVALID, new DocCode<DisplayLocationCode>(DisplayLocationCode.INVALID, "--") },
                { DisplayLocationCode.HOME, new DocCode<DisplayLocationCode>(DisplayLocationCode.HOME, "home") },
                { DisplayLocationCode.RACE, new DocCode<DisplayLocationCode>(DisplayLocationCode.RACE, "race top") },
                { DisplayLocationCode.MONSTER, new DocCode<DisplayLocationCode>(DisplayLocationCode.MONSTER, "monster top") },
                { DisplayLocationCode.SHOP, new DocCode<DisplayLocationCode>(DisplayLocationCode.SHOP, "shop top") },
                { DisplayLocationCode.GACHA, new DocCode<DisplayLocationCode>(DisplayLocationCode.GACHA, "gacha top") },
                { DisplayLocationCode.FRIEND, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND, "friend top") },
                { DisplayLocationCode.OTHERS, new DocCode<DisplayLocationCode>(DisplayLocationCode.OTHERS, "others top") },
                { DisplayLocationCode.FRIEND_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.FRIEND_MATCH, "friend match top") },
                { DisplayLocationCode.PARTY_MATCH, new DocCode<DisplayLocationCode>(DisplayLocationCode.PARTY_MATCH, "party match top") },
            };
        }
    }
}
