/*
 * Supplies per-language label tables for CourseLaneCode: INVALID plus four lanes, each mapped to a
 * DocCode that holds the code and its text. Build tests the language code against JA, EN and KO in
 * that order and delegates to the matching private builder. That builder constructs a fresh
 * five-entry Dictionary on each call. Languages outside those three yield null.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// コースレーン.
	/// </summary> 
	internal class CourseLaneCodeDictionaryBuilder : CodeDictionaryBuilder<CourseLaneCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> Build(LanguageCode languageCode)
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

			// An unsupported language gets null, not an empty dictionary. Indexing into the result
			// without a null check throws NullReferenceException.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> BuildEN()
		{
			// A lane code left out of one builder is simply absent from that language's
			// dictionary. Adding a lane therefore needs an Add line in each of the three builders.
			System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>>();
			
			// INVALID uses a two-dash placeholder here, while AccountStatusCode uses four dashes,
			// so placeholder width differs between code types.
			codeDictionary.Add(CourseLaneCode.INVALID, new DocCode<CourseLaneCode> (CourseLaneCode.INVALID, "--"));
			codeDictionary.Add(CourseLaneCode.LANE_1, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_1, "lane 1"));
			codeDictionary.Add(CourseLaneCode.LANE_2, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_2, "lane 2"));
			codeDictionary.Add(CourseLaneCode.LANE_3, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_3, "lane 3"));
			codeDictionary.Add(CourseLaneCode.LANE_4, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_4, "lane 4"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>>();
			
			codeDictionary.Add(CourseLaneCode.INVALID, new DocCode<CourseLaneCode> (CourseLaneCode.INVALID, "--"));
			// The Japanese labels put the number before the word. For example, LANE_2 becomes
			// "2コース", while the English table gives "lane 2".
			codeDictionary.Add(CourseLaneCode.LANE_1, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_1, "1コース"));
			codeDictionary.Add(CourseLaneCode.LANE_2, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_2, "2コース"));
			codeDictionary.Add(CourseLaneCode.LANE_3, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_3, "3コース"));
			codeDictionary.Add(CourseLaneCode.LANE_4, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_4, "4コース"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<CourseLaneCode, DocCode<CourseLaneCode>>();
			
			// The Korean table copies the English strings entry for entry, so KO and EN lookups
			// return identical text for every lane.
			codeDictionary.Add(CourseLaneCode.INVALID, new DocCode<CourseLaneCode> (CourseLaneCode.INVALID, "--"));
			codeDictionary.Add(CourseLaneCode.LANE_1, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_1, "lane 1"));
			codeDictionary.Add(CourseLaneCode.LANE_2, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_2, "lane 2"));
			codeDictionary.Add(CourseLaneCode.LANE_3, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_3, "lane 3"));
			codeDictionary.Add(CourseLaneCode.LANE_4, new DocCode<CourseLaneCode> (CourseLaneCode.LANE_4, "lane 4"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
