/*
 * Builds the display table for attribute type codes, mapping each code to a DocCode that pairs the
 * code with its label in one language. Build compares the requested language against JA, EN and KO
 * and hands off to one private method for each. Each of those methods returns a new dictionary
 * literal with the same nine keys, so a lookup by any of these codes finds an entry in all three
 * languages. Any other language gets null rather than a dictionary.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Keeps no fields, so a fresh instance per call, as MonsterDashCodeContainer.Setup creates,
	/// gives the same result as a reused one.
	/// </summary>
	class AttributeTypeCodeDictionaryBuilder : CodeDictionaryBuilder<AttributeTypeCode> {
		/// <summary>
		/// The checks run in the order JA, EN, KO and the first match returns, so the order does
		/// not change the outcome for any single language.
		/// </summary>
		public Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>> Build(LanguageCode languageCode) {
			if (languageCode == LanguageCode.JA)	return BuildJA();
			if (languageCode == LanguageCode.EN)	return BuildEN();
			if (languageCode == LanguageCode.KO)	return BuildKO();
			// Reached for every language other than the three above; the null passes unchanged
			// into MonsterDashCodeContainer.AttributeTypeCodeDictionary, so readers of that
			// property must allow for it.
			return null;
		}

		/// <summary>
		/// Each call builds a new dictionary, so a caller that changes the result does not affect
		/// later calls; INVALID maps to the placeholder "--" as in every language.
		/// </summary>
		private Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>> BuildEN() {
			return new Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>>{
				{ AttributeTypeCode.INVALID, new DocCode<AttributeTypeCode>(AttributeTypeCode.INVALID, "--") },
				{ AttributeTypeCode.FIRE, new DocCode<AttributeTypeCode>(AttributeTypeCode.FIRE, "fire") },
				{ AttributeTypeCode.WATER, new DocCode<AttributeTypeCode>(AttributeTypeCode.WATER, "water") },
				{ AttributeTypeCode.WOOD, new DocCode<AttributeTypeCode>(AttributeTypeCode.WOOD, "wood") },
				{ AttributeTypeCode.EARTH, new DocCode<AttributeTypeCode>(AttributeTypeCode.EARTH, "earth") },
				{ AttributeTypeCode.METAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.METAL, "metal") },
				{ AttributeTypeCode.LIGHT, new DocCode<AttributeTypeCode>(AttributeTypeCode.LIGHT, "light") },
				{ AttributeTypeCode.DARK, new DocCode<AttributeTypeCode>(AttributeTypeCode.DARK, "dark") },
				{ AttributeTypeCode.RIVAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.RIVAL, "rival") },
			};
		}

		/// <summary>
		/// Same nine keys as BuildEN, with Japanese labels; only INVALID keeps the shared "--"
		/// placeholder.
		/// </summary>
		private Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>> BuildJA() {
			return new Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>>{
				{ AttributeTypeCode.INVALID, new DocCode<AttributeTypeCode>(AttributeTypeCode.INVALID, "--") },
				{ AttributeTypeCode.FIRE, new DocCode<AttributeTypeCode>(AttributeTypeCode.FIRE, "火") },
				{ AttributeTypeCode.WATER, new DocCode<AttributeTypeCode>(AttributeTypeCode.WATER, "水") },
				{ AttributeTypeCode.WOOD, new DocCode<AttributeTypeCode>(AttributeTypeCode.WOOD, "木") },
				{ AttributeTypeCode.EARTH, new DocCode<AttributeTypeCode>(AttributeTypeCode.EARTH, "土") },
				{ AttributeTypeCode.METAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.METAL, "鋼") },
				{ AttributeTypeCode.LIGHT, new DocCode<AttributeTypeCode>(AttributeTypeCode.LIGHT, "光") },
				{ AttributeTypeCode.DARK, new DocCode<AttributeTypeCode>(AttributeTypeCode.DARK, "闇") },
				{ AttributeTypeCode.RIVAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.RIVAL, "ライバル") },
			};
		}

		/// <summary>
		/// Carries the same labels as BuildEN entry for entry, so a KO container shows these
		/// attribute names in English.
		/// </summary>
		private Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>> BuildKO() {
			return new Dictionary<AttributeTypeCode, DocCode<AttributeTypeCode>>{
				{ AttributeTypeCode.INVALID, new DocCode<AttributeTypeCode>(AttributeTypeCode.INVALID, "--") },
				{ AttributeTypeCode.FIRE, new DocCode<AttributeTypeCode>(AttributeTypeCode.FIRE, "fire") },
				{ AttributeTypeCode.WATER, new DocCode<AttributeTypeCode>(AttributeTypeCode.WATER, "water") },
				{ AttributeTypeCode.WOOD, new DocCode<AttributeTypeCode>(AttributeTypeCode.WOOD, "wood") },
				{ AttributeTypeCode.EARTH, new DocCode<AttributeTypeCode>(AttributeTypeCode.EARTH, "earth") },
				{ AttributeTypeCode.METAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.METAL, "metal") },
				{ AttributeTypeCode.LIGHT, new DocCode<AttributeTypeCode>(AttributeTypeCode.LIGHT, "light") },
				{ AttributeTypeCode.DARK, new DocCode<AttributeTypeCode>(AttributeTypeCode.DARK, "dark") },
				{ AttributeTypeCode.RIVAL, new DocCode<AttributeTypeCode>(AttributeTypeCode.RIVAL, "rival") },
			};
		}
	}
}
