/*
 * Produces per-language label tables for EvolutionMaterialTypeCode, which has three keys: INVALID,
 * GOODS and MONSTER. Each value is a DocCode carrying the code and its display text. Build chooses
 * among the JA, EN and KO builders by equality checks on the language code and returns null for
 * anything else. Each builder returns a newly allocated Dictionary, so nothing is cached between
 * calls.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// 進化素材の種別.
	/// </summary> 
	internal class EvolutionMaterialTypeCodeDictionaryBuilder : CodeDictionaryBuilder<EvolutionMaterialTypeCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> Build(LanguageCode languageCode)
		{	//日本語
			if(languageCode == LanguageCode.JA)
			{
				return BuildJA();
			}

			//英語
			if(languageCode == LanguageCode.EN)
			{
				return BuildEN();
			}

			//韓国語
			if(languageCode == LanguageCode.KO)
			{
				return BuildKO();
			}

			// No default language is substituted. Callers passing a code other than JA, EN or KO
			// receive null and must handle it.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> BuildEN()
		{
			// The table is allocated on each call. A caller that adds or removes entries in the
			// returned dictionary does not affect what later Build calls return.
			System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>>();
			
			// INVALID maps to "--" in all three builders. Dictionary.Add throws ArgumentException
			// if the same key is added twice.
			codeDictionary.Add(EvolutionMaterialTypeCode.INVALID, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.INVALID, "--"));
			codeDictionary.Add(EvolutionMaterialTypeCode.GOODS, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.GOODS, "goods"));
			codeDictionary.Add(EvolutionMaterialTypeCode.MONSTER, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.MONSTER, "monster"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>>();
			
			codeDictionary.Add(EvolutionMaterialTypeCode.INVALID, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.INVALID, "--"));
			// GOODS and MONSTER carry Japanese text here, while the English and Korean builders
			// use "goods" and "monster".
			codeDictionary.Add(EvolutionMaterialTypeCode.GOODS, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.GOODS, "進化素材"));
			codeDictionary.Add(EvolutionMaterialTypeCode.MONSTER, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.MONSTER, "モンスター"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<EvolutionMaterialTypeCode, DocCode<EvolutionMaterialTypeCode>>();
			
			// The Korean entries are identical to the English ones, so KO output matches EN output
			// for every key.
			codeDictionary.Add(EvolutionMaterialTypeCode.INVALID, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.INVALID, "--"));
			codeDictionary.Add(EvolutionMaterialTypeCode.GOODS, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.GOODS, "goods"));
			codeDictionary.Add(EvolutionMaterialTypeCode.MONSTER, new DocCode<EvolutionMaterialTypeCode> (EvolutionMaterialTypeCode.MONSTER, "monster"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
