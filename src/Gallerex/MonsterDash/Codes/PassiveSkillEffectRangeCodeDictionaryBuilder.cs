/*
 * Maps each PassiveSkillEffectRangeCode to a DocCode that pairs it with a display label for the
 * chosen language. Build dispatches on LanguageCode to one of three private builders, or returns
 * null for other languages. Each builder returns a new dictionary with the four keys INVALID,
 * EVER, FIRST_QUARTER and LAST_QUARTER.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// パッシブスキル効果範囲コードの辞書ビルダ.
	/// </summary>
	internal class PassiveSkillEffectRangeCodeDictionaryBuilder : CodeDictionaryBuilder<PassiveSkillEffectRangeCode>
	{
		/// <summary>
		/// パッシブスキル効果範囲コードの辞書を構築.
		/// </summary>
		public Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>> Build(LanguageCode languageCode)
		{
			if (languageCode == LanguageCode.JA) { return this.BuildJA(); }
			if (languageCode == LanguageCode.EN) { return this.BuildEN(); }
			if (languageCode == LanguageCode.KO) { return this.BuildKO(); }
			// This line is reached only when languageCode matches none of the three supported
			// values, so the null result must be checked before any lookup.
			return null;
		}

		private Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>> BuildEN()
		{
			// INVALID is labelled with a two-dash placeholder in this table and in BuildKO, but
			// with four dashes in BuildJA, so the label text for INVALID differs by language.
			return new Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>>()
			{
				{PassiveSkillEffectRangeCode.INVALID, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.INVALID, "--")},
				{PassiveSkillEffectRangeCode.EVER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.EVER, "ever")},
				{PassiveSkillEffectRangeCode.FIRST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.FIRST_QUARTER, "first quarter")},
				{PassiveSkillEffectRangeCode.LAST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.LAST_QUARTER, "last quarter")},
			};
		}

		private Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>> BuildJA()
		{
			// The JA labels state each range explicitly: FIRST_QUARTER covers the 25% after the
			// start, LAST_QUARTER the 25% before the goal, and EVER applies at all times.
			return new Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>>()
			{
				{PassiveSkillEffectRangeCode.INVALID, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.INVALID, "----")},
				{PassiveSkillEffectRangeCode.EVER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.EVER, "常時")},
				{PassiveSkillEffectRangeCode.FIRST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.FIRST_QUARTER, "スタート後25％")},
				{PassiveSkillEffectRangeCode.LAST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.LAST_QUARTER, "ゴール前25％")},
			};
		}

		private Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>> BuildKO()
		{
			// This table is built independently of the other two, so a new range code needs an
			// entry in all three. The initializer throws ArgumentException if a key is listed
			// twice.
			return new Dictionary<PassiveSkillEffectRangeCode, DocCode<PassiveSkillEffectRangeCode>>()
			{
				{PassiveSkillEffectRangeCode.INVALID, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.INVALID, "--")},
				{PassiveSkillEffectRangeCode.EVER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.EVER, "ever")},
				{PassiveSkillEffectRangeCode.FIRST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.FIRST_QUARTER, "first quarter")},
				{PassiveSkillEffectRangeCode.LAST_QUARTER, new DocCode<PassiveSkillEffectRangeCode>(PassiveSkillEffectRangeCode.LAST_QUARTER, "last quarter")},
			};
		}
	}
}
