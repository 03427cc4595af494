/*
 * Builds the display table for party type codes, mapping INVALID and two CPU and player splits
 * each to a DocCode with its label. Build picks one private method for JA, EN or KO and returns
 * null for any other language. All three methods return new dictionaries with identical keys and
 * identical labels, so the result does not vary between the supported languages.
 */
using System.Collections.Generic;
using Gallerex.MonsterDash;

using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	class PartyTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PartyTypeCode> {
		/// <summary>
		/// Checks JA, EN and KO in turn; MonsterDashCodeContainer stores the result as
		/// PartyTypeCodeDictionary, including a null for any unsupported language.
		/// </summary>
		public Dictionary<PartyTypeCode, DocCode<PartyTypeCode>> Build(LanguageCode languageCode) {
			if (languageCode == LanguageCode.JA)	return BuildJA();
			if (languageCode == LanguageCode.EN)	return BuildEN();
			if (languageCode == LanguageCode.KO)	return BuildKO();
			return null;
		}

		/// <summary>
		/// Builds a new dictionary on every call, so changes a caller makes to one result stay out
		/// of later ones.
		/// </summary>
		private Dictionary<PartyTypeCode, DocCode<PartyTypeCode>> BuildEN() {
			return new Dictionary<PartyTypeCode, DocCode<PartyTypeCode>>{
				{ PartyTypeCode.INVALID, new DocCode<PartyTypeCode>(PartyTypeCode.INVALID, "--") },
				{ PartyTypeCode.CPU_2_VS_PLAYER_2, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_2_VS_PLAYER_2, "CPU 2 vs PLAYER 2") },
				{ PartyTypeCode.CPU_1_VS_PLAYER_3, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_1_VS_PLAYER_3, "CPU 1 vs PLAYER 3") },
			};
		}

		/// <summary>
		/// The labels match BuildEN exactly, since the JA table keeps the English wording for these
		/// entries.
		/// </summary>
		private Dictionary<PartyTypeCode, DocCode<PartyTypeCode>> BuildJA() {
			return new Dictionary<PartyTypeCode, DocCode<PartyTypeCode>>{
				{ PartyTypeCode.INVALID, new DocCode<PartyTypeCode>(PartyTypeCode.INVALID, "--") },
				{ PartyTypeCode.CPU_2_VS_PLAYER_2, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_2_VS_PLAYER_2, "CPU 2 vs PLAYER 2") },
				{ PartyTypeCode.CPU_1_VS_PLAYER_3, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_1_VS_PLAYER_3, "CPU 1 vs PLAYER 3") },
			};
		}

		/// <summary>
		/// The labels also match BuildEN, so all three languages show the same text here.
		/// </summary>
		private Dictionary<PartyTypeCode, DocCode<PartyTypeCode>> BuildKO() {
			return new Dictionary<PartyTypeCode, DocCode<PartyTypeCode>>{
				{ PartyTypeCode.INVALID, new DocCode<PartyTypeCode>(PartyTypeCode.INVALID, "--") },
				{ PartyTypeCode.CPU_2_VS_PLAYER_2, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_2_VS_PLAYER_2, "CPU 2 vs PLAYER 2") },
				{ PartyTypeCode.CPU_1_VS_PLAYER_3, new DocCode<PartyTypeCode>(PartyTypeCode.CPU_1_VS_PLAYER_3, "CPU 1 vs PLAYER 3") },
			};
		}
	}
}
