/*
 * Maps each LeaderSkillEffectTargetCode to a DocCode that pairs it with a display label in one
 * language. Build selects BuildJA, BuildEN or BuildKO by LanguageCode, and each of these builds a
 * new three-entry dictionary keyed by INVALID, TEAM and SAME_ATTRIBUTE.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// リーダースキル効果対象コードの辞書ビルダ.
	/// </summary>
	internal class LeaderSkillEffectTargetCodeDictionaryBuilder : CodeDictionaryBuilder<LeaderSkillEffectTargetCode>
	{
		/// <summary>
		/// リーダースキル効果対象コードの辞書を構築.
		/// </summary>
		public Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>> Build(LanguageCode languageCode)
		{
			if (languageCode == LanguageCode.JA) { return this.BuildJA(); }
			if (languageCode == LanguageCode.EN) { return this.BuildEN(); }
			if (languageCode == LanguageCode.KO) { return this.BuildKO(); }
			// Any LanguageCode besides JA, EN and KO falls through to null, so the caller must
			// handle a missing table.
			return null;
		}

		private Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>> BuildEN()
		{
			// Each call allocates a new dictionary, so changes a caller makes to it are not seen
			// by later calls. For example,
			// Build(LanguageCode.EN)[LeaderSkillEffectTargetCode.SAME_ATTRIBUTE] gives the label
			// "same attribute".
			return new Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>>()
			{
				{LeaderSkillEffectTargetCode.INVALID, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.INVALID, "----")},
				{LeaderSkillEffectTargetCode.TEAM, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.TEAM, "team")},
				{LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, "same attribute")},
			};
		}

		private Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>> BuildJA()
		{
			// INVALID keeps the dash placeholder in every language, while TEAM and SAME_ATTRIBUTE
			// carry their own labels. A duplicate key here would throw ArgumentException from the
			// initializer.
			return new Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>>()
			{
				{LeaderSkillEffectTargetCode.INVALID, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.INVALID, "----")},
				{LeaderSkillEffectTargetCode.TEAM, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.TEAM, "チーム全体")},
				{LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, "同属性のみ")},
			};
		}

		private Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>> BuildKO()
		{
			return new Dictionary<LeaderSkillEffectTargetCode, DocCode<LeaderSkillEffectTargetCode>>()
			{
				{LeaderSkillEffectTargetCode.INVALID, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.INVALID, "----")},
				{LeaderSkillEffectTargetCode.TEAM, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.TEAM, "team")},
				{LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, new DocCode<LeaderSkillEffectTargetCode>(LeaderSkillEffectTargetCode.SAME_ATTRIBUTE, "same attribute")},
			};
		}
	}
}
