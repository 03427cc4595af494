/*
 * Maps each ActionSkillBurstEffectCode to a DocCode that pairs the code with a display label in
 * the requested language. Build picks one of three private table methods by LanguageCode. Each of
 * those returns a newly built dictionary holding the same five keys, INVALID through EXTRA_LARGE.
 * Nothing is cached between calls, so each caller owns the dictionary it receives.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// アクションスキル効果バーストコードの辞書ビルダ.
	/// </summary>
	internal class ActionSkillBurstEffectCodeDictionaryBuilder : CodeDictionaryBuilder<ActionSkillBurstEffectCode>
	{
		/// <summary>
		/// アクションスキル効果バーストコードの辞書を構築.
		/// </summary>
		public Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>> Build(LanguageCode languageCode)
		{
			// The three checks compare against distinct enum values, so they cannot overlap and
			// their order does not change the result; for example, Build(LanguageCode.EN) fails
			// the JA test and returns BuildEN's table.
			if (languageCode == LanguageCode.JA) { return this.BuildJA(); }
			if (languageCode == LanguageCode.EN) { return this.BuildEN(); }
			if (languageCode == LanguageCode.KO) { return this.BuildKO(); }
			// Any LanguageCode other than JA, EN or KO yields null rather than an empty
			// dictionary, so callers must check the result before indexing it.
			return null;
		}

		private Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>> BuildEN()
		{
			// The collection initializer calls Add for each entry, so listing a key twice throws
			// ArgumentException when the table is built. Looking up EXTRA_LARGE here gives the
			// label "extra large", while INVALID gets the dash placeholder.
			return new Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>>()
			{
				{ActionSkillBurstEffectCode.INVALID, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.INVALID, "----")},
				{ActionSkillBurstEffectCode.SMALL, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.SMALL, "small")},
				{ActionSkillBurstEffectCode.MIDDLE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.MIDDLE, "middle")},
				{ActionSkillBurstEffectCode.LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.LARGE, "large")},
				{ActionSkillBurstEffectCode.EXTRA_LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.EXTRA_LARGE, "extra large")},
			};
		}

		private Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>> BuildJA()
		{
			// Keep the same key set as the EN and KO tables, so that a lookup that succeeds in one
			// language succeeds in all three.
			return new Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>>()
			{
				{ActionSkillBurstEffectCode.INVALID, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.INVALID, "----")},
				{ActionSkillBurstEffectCode.SMALL, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.SMALL, "小")},
				{ActionSkillBurstEffectCode.MIDDLE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.MIDDLE, "中")},
				{ActionSkillBurstEffectCode.LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.LARGE, "大")},
				{ActionSkillBurstEffectCode.EXTRA_LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.EXTRA_LARGE, "特大")},
			};
		}

		private Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>> BuildKO()
		{
			return new Dictionary<ActionSkillBurstEffectCode, DocCode<ActionSkillBurstEffectCode>>()
			{
				{ActionSkillBurstEffectCode.INVALID, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.INVALID, "----")},
				{ActionSkillBurstEffectCode.SMALL, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.SMALL, "small")},
				{ActionSkillBurstEffectCode.MIDDLE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.MIDDLE, "middle")},
				{ActionSkillBurstEffectCode.LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.LARGE, "large")},
				{ActionSkillBurstEffectCode.EXTRA_LARGE, new DocCode<ActionSkillBurstEffectCode>(ActionSkillBurstEffectCode.EXTRA_LARGE, "extra large")},
			};
		}
	}
}
