/*
 * Builds per-language dictionaries that map each RewardTypeCode to a DocCode with its display
 * label. Build dispatches on LanguageCode to one of three private builders. Each builder creates a
 * new dictionary with nine entries: INVALID plus eight reward kinds from CRYSTAL to MEDAL, with
 * Japanese labels only in the JA builder.
 */
using System.Collections.Generic;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    class RewardTypeCodeDictionaryBuilder : CodeDictionaryBuilder<RewardTypeCode>
    {
        /// <summary>
        /// For example, Build(LanguageCode.JA)[RewardTypeCode.GOLD] is built with ゴールド, while the
        /// EN and KO dictionaries use gold for the same key.
        /// </summary>
        public Dictionary<RewardTypeCode, DocCode<RewardTypeCode>> Build(LanguageCode languageCode)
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

            // Unsupported languages fall through to null; there is no fallback to a default
            // language.
            return default(Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>);
        }

        private Dictionary<RewardTypeCode, DocCode<RewardTypeCode>> BuildEN()
        {
            // Filled through IDictionary and cast back to Dictionary on return, which works
            // because that is the concrete type created.
            IDictionary<RewardTypeCode, DocCode<RewardTypeCode>> dictionary =
                new Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>();

            dictionary.Add(RewardTypeCode.INVALID, new DocCode<RewardTypeCode>(RewardTypeCode.INVALID, "--"));
            dictionary.Add(RewardTypeCode.CRYSTAL, new DocCode<RewardTypeCode>(RewardTypeCode.CRYSTAL, "crystal"));
            dictionary.Add(RewardTypeCode.GOLD, new DocCode<RewardTypeCode>(RewardTypeCode.GOLD, "gold"));
            // GACHA_POINT keeps an underscore in its English label while EVOLUTION_GOODS uses a
            // space, so any code matching these labels as strings must use them exactly.
            dictionary.Add(RewardTypeCode.GACHA_POINT, new DocCode<RewardTypeCode>(RewardTypeCode.GACHA_POINT, "gacha_point"));
            dictionary.Add(RewardTypeCode.EVOLUTION_GOODS, new DocCode<RewardTypeCode>(RewardTypeCode.EVOLUTION_GOODS, "evolution goods"));
            dictionary.Add(RewardTypeCode.ITEM, new DocCode<RewardTypeCode>(RewardTypeCode.ITEM, "item"));
            dictionary.Add(RewardTypeCode.MONSTER, new DocCode<RewardTypeCode>(RewardTypeCode.MONSTER, "monster"));
            dictionary.Add(RewardTypeCode.EXP, new DocCode<RewardTypeCode>(RewardTypeCode.EXP, "exp"));
            dictionary.Add(RewardTypeCode.MEDAL, new DocCode<RewardTypeCode>(RewardTypeCode.MEDAL, "medal"));
            return (Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>)dictionary;
        }

        /// <summary>
        /// The only builder with Japanese labels; its nine keys match BuildEN. Adding a reward code
        /// means adding it to all three builders, or the missing language throws
        /// KeyNotFoundException on lookup.
        /// </summary>
        private Dictionary<RewardTypeCode, DocCode<RewardTypeCode>> BuildJA()
        {
            IDictionary<RewardTypeCode, DocCode<RewardTypeCode>> dictionary =
                new Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>();

            dictionary.Add(RewardTypeCode.INVALID, new DocCode<RewardTypeCode>(RewardTypeCode.INVALID, "--"));
            // Add throws ArgumentException on a repeated key, so each reward code may appear only
            // once per builder.
            dictionary.Add(RewardTypeCode.CRYSTAL, new DocCode<RewardTypeCode>(RewardTypeCode.CRYSTAL, "課金アイテム"));
            dictionary.Add(RewardTypeCode.GOLD, new DocCode<RewardTypeCode>(RewardTypeCode.GOLD, "ゴールド"));
            dictionary.Add(RewardTypeCode.GACHA_POINT, new DocCode<RewardTypeCode>(RewardTypeCode.GACHA_POINT, "ガチャポイント"));
            dictionary.Add(RewardTypeCode.EVOLUTION_GOODS, new DocCode<RewardTypeCode>(RewardTypeCode.EVOLUTION_GOODS, "進化素材"));
            dictionary.Add(RewardTypeCode.ITEM, new DocCode<RewardTypeCode>(RewardTypeCode.ITEM, "アイテム"));
            dictionary.Add(RewardTypeCode.MONSTER, new DocCode<RewardTypeCode>(RewardTypeCode.MONSTER, "モンスター"));
            dictionary.Add(RewardTypeCode.EXP, new DocCode<RewardTypeCode>(RewardTypeCode.EXP, "経験値"));
            dictionary.Add(RewardTypeCode.MEDAL, new DocCode<RewardTypeCode>(RewardTypeCode.MEDAL, "メダル"));
            return (Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>)dictionary;
        }

        private Dictionary<RewardTypeCode, DocCode<RewardTypeCode>> BuildKO()
        {
            // The Korean dictionary holds the English strings verbatim, identical entry for entry
            // with BuildEN.
            IDictionary<RewardTypeCode, DocCode<RewardTypeCode>> dictionary =
                new Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>();

            // INVALID appears with a double dash in every builder, so looking it up with the
            // indexer does not throw KeyNotFoundException.
            dictionary.Add(RewardTypeCode.INVALID, new DocCode<RewardTypeCode>(RewardTypeCode.INVALID, "--"));
            dictionary.Add(RewardTypeCode.CRYSTAL, new DocCode<RewardTypeCode>(RewardTypeCode.CRYSTAL, "crystal"));
            dictionary.Add(RewardTypeCode.GOLD, new DocCode<RewardTypeCode>(RewardTypeCode.GOLD, "gold"));
            dictionary.Add(RewardTypeCode.GACHA_POINT, new DocCode<RewardTypeCode>(RewardTypeCode.GACHA_POINT, "gacha_point"));
            dictionary.Add(RewardTypeCode.EVOLUTION_GOODS, new DocCode<RewardTypeCode>(RewardTypeCode.EVOLUTION_GOODS, "evolution goods"));
            dictionary.Add(RewardTypeCode.ITEM, new DocCode<RewardTypeCode>(RewardTypeCode.ITEM, "item"));
            dictionary.Add(RewardTypeCode.MONSTER, new DocCode<RewardTypeCode>(RewardTypeCode.MONSTER, "monster"));
            dictionary.Add(RewardTypeCode.EXP, new DocCode<RewardTypeCode>(RewardTypeCode.EXP, "exp"));
            dictionary.Add(RewardTypeCode.MEDAL, new DocCode<RewardTypeCode>(RewardTypeCode.MEDAL, "medal"));
            return (Dictionary<RewardTypeCode, DocCode<RewardTypeCode>>)dictionary;
        }
    }
}
