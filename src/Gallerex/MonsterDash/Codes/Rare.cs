/*
 * Supplies per-language label tables for RareCode: INVALID plus RARE_1 through RARE_7, eight
 * entries per table. Each value is a DocCode holding the code and its display text. Build selects
 * the JA, EN or KO builder by comparing the language code and returns null for other languages.
 * Each builder returns a newly created Dictionary per call, so no table is shared.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// レア度.
	/// </summary> 
	internal class RareCodeDictionaryBuilder : CodeDictionaryBuilder<RareCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> Build(LanguageCode languageCode)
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

			// Unsupported languages produce null rather than an empty table. The caller has to
			// check for it before looking up a rarity.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> BuildEN()
		{
			// The table is rebuilt on every call, so a caller may modify its copy without
			// affecting later results.
			System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>>();
			
			// INVALID maps to "--" in every builder. Adding any rarity key twice makes
			// Dictionary.Add throw ArgumentException.
			codeDictionary.Add(RareCode.INVALID, new DocCode<RareCode> (RareCode.INVALID, "--"));
			// Each English label is "rarity " followed by the number in the code's name. For
			// example, RARE_3 maps to "rarity 3" and RARE_7 to "rarity 7".
			codeDictionary.Add(RareCode.RARE_1, new DocCode<RareCode> (RareCode.RARE_1, "rarity 1"));
			codeDictionary.Add(RareCode.RARE_2, new DocCode<RareCode> (RareCode.RARE_2, "rarity 2"));
			codeDictionary.Add(RareCode.RARE_3, new DocCode<RareCode> (RareCode.RARE_3, "rarity 3"));
			codeDictionary.Add(RareCode.RARE_4, new DocCode<RareCode> (RareCode.RARE_4, "rarity 4"));
			codeDictionary.Add(RareCode.RARE_5, new DocCode<RareCode> (RareCode.RARE_5, "rarity 5"));
			codeDictionary.Add(RareCode.RARE_6, new DocCode<RareCode> (RareCode.RARE_6, "rarity 6"));
			codeDictionary.Add(RareCode.RARE_7, new DocCode<RareCode> (RareCode.RARE_7, "rarity 7"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>>();
			
			codeDictionary.Add(RareCode.INVALID, new DocCode<RareCode> (RareCode.INVALID, "--"));
			// The Japanese labels end in full-width digits. For example, RARE_4 maps to "レア度４",
			// whose final character is not the ASCII "4" used in the English label, so digit
			// handling differs between the two tables.
			codeDictionary.Add(RareCode.RARE_1, new DocCode<RareCode> (RareCode.RARE_1, "レア度１"));
			codeDictionary.Add(RareCode.RARE_2, new DocCode<RareCode> (RareCode.RARE_2, "レア度２"));
			codeDictionary.Add(RareCode.RARE_3, new DocCode<RareCode> (RareCode.RARE_3, "レア度３"));
			codeDictionary.Add(RareCode.RARE_4, new DocCode<RareCode> (RareCode.RARE_4, "レア度４"));
			codeDictionary.Add(RareCode.RARE_5, new DocCode<RareCode> (RareCode.RARE_5, "レア度５"));
			codeDictionary.Add(RareCode.RARE_6, new DocCode<RareCode> (RareCode.RARE_6, "レア度６"));
			codeDictionary.Add(RareCode.RARE_7, new DocCode<RareCode> (RareCode.RARE_7, "レア度７"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<RareCode, DocCode<RareCode>>();
			
			// The Korean table repeats the English "rarity N" strings, so KO and EN give the same
			// text for each key.
			codeDictionary.Add(RareCode.INVALID, new DocCode<RareCode> (RareCode.INVALID, "--"));
			codeDictionary.Add(RareCode.RARE_1, new DocCode<RareCode> (RareCode.RARE_1, "rarity 1"));
			codeDictionary.Add(RareCode.RARE_2, new DocCode<RareCode> (RareCode.RARE_2, "rarity 2"));
			codeDictionary.Add(RareCode.RARE_3, new DocCode<RareCode> (RareCode.RARE_3, "rarity 3"));
			codeDictionary.Add(RareCode.RARE_4, new DocCode<RareCode> (RareCode.RARE_4, "rarity 4"));
			codeDictionary.Add(RareCode.RARE_5, new DocCode<RareCode> (RareCode.RARE_5, "rarity 5"));
			codeDictionary.Add(RareCode.RARE_6, new DocCode<RareCode> (RareCode.RARE_6, "rarity 6"));
			codeDictionary.Add(RareCode.RARE_7, new DocCode<RareCode> (RareCode.RARE_7, "rarity 7"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
