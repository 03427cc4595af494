/*
 * Maps the two PartyPlayEffectTypeCode values, INVALID and VALID, to DocCode display labels for
 * the language passed to Build. Build dispatches to one of three private table builders and
 * returns null for any other language.
 */
using Gallerex.Sdk.Codes;
using System.Collections.Generic;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// パーティプレイ効果有効コードの辞書ビルダ.
	/// </summary>
	internal class PartyPlayEffectTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PartyPlayEffectTypeCode>
	{
		/// <summary>
		/// パーティプレイ効果有効コードの辞書を構築.
		/// </summary>
		public Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>> Build(LanguageCode languageCode)
		{
			if (languageCode == LanguageCode.JA) { return this.BuildJA(); }
			if (languageCode == LanguageCode.EN) { return this.BuildEN(); }
			if (languageCode == LanguageCode.KO) { return this.BuildKO(); }
			return null;
		}

		private Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>> BuildEN()
		{
			// Unlike the other code tables shown, INVALID here gets a word label rather than a
			// dash placeholder. For example, Build(LanguageCode.EN)[PartyPlayEffectTypeCode.VALID]
			// yields "valid" and INVALID yields "invalid".
			return new Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>>()
			{
				{PartyPlayEffectTypeCode.INVALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.INVALID, "invalid")},
				{PartyPlayEffectTypeCode.VALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.VALID, "valid")},
			};
		}

		private Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>> BuildJA()
		{
			// A fresh dictionary is built on each call. Both keys must stay present here and in
			// the EN and KO tables for indexing to succeed in every language.
			return new Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>>()
			{
				{PartyPlayEffectTypeCode.INVALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.INVALID, "無効")},
				{PartyPlayEffectTypeCode.VALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.VALID, "有効")},
			};
		}

		private Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>> BuildKO()
		{
			return new Dictionary<PartyPlayEffectTypeCode, DocCode<PartyPlayEffectTypeCode>>()
			{
				{PartyPlayEffectTypeCode.INVALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.INVALID, "invalid")},
				{PartyPlayEffectTypeCode.VALID, new DocCode<PartyPlayEffectTypeCode>(PartyPlayEffectTypeCode.VALID, "valid")},
			};
		}
	}
}
