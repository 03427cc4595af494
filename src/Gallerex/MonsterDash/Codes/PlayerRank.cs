/*
 * Builds per-language label tables for PlayerRankCode with eight keys: INVALID plus the seven
 * ranks from BEGINNER through DASH. Each value is a DocCode pairing the rank code with its display
 * text. Build checks the language code against JA, EN and KO and calls the matching private
 * builder, or returns null when none matches. Every call allocates and fills a new Dictionary, so
 * callers never share a table.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// プレイヤーランク.
	/// </summary> 
	internal class PlayerRankCodeDictionaryBuilder : CodeDictionaryBuilder<PlayerRankCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> Build(LanguageCode languageCode)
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

			// Any language other than JA, EN or KO ends here. The caller receives null and must
			// not index into it.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> BuildEN()
		{
			// Each call builds the table anew. Changes a caller makes to the returned dictionary
			// stay local to that instance.
			System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>>();
			
			// INVALID maps to "--" in every builder. Dictionary.Add throws ArgumentException if a
			// rank key is repeated, so each rank may appear only once per builder.
			codeDictionary.Add(PlayerRankCode.INVALID, new DocCode<PlayerRankCode> (PlayerRankCode.INVALID, "--"));
			codeDictionary.Add(PlayerRankCode.BEGINNER, new DocCode<PlayerRankCode> (PlayerRankCode.BEGINNER, "beginner"));
			codeDictionary.Add(PlayerRankCode.BRONZE, new DocCode<PlayerRankCode> (PlayerRankCode.BRONZE, "bronze"));
			codeDictionary.Add(PlayerRankCode.SILVER, new DocCode<PlayerRankCode> (PlayerRankCode.SILVER, "silver"));
			codeDictionary.Add(PlayerRankCode.GOLD, new DocCode<PlayerRankCode> (PlayerRankCode.GOLD, "gold"));
			codeDictionary.Add(PlayerRankCode.PLATINUM, new DocCode<PlayerRankCode> (PlayerRankCode.PLATINUM, "platinum"));
			codeDictionary.Add(PlayerRankCode.LEGEND, new DocCode<PlayerRankCode> (PlayerRankCode.LEGEND, "legend"));
			// A rank added to PlayerRankCode needs its own Add line in all three builders.
			// Otherwise that language's dictionary has no entry for it.
			codeDictionary.Add(PlayerRankCode.DASH, new DocCode<PlayerRankCode> (PlayerRankCode.DASH, "dash"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>>();
			
			codeDictionary.Add(PlayerRankCode.INVALID, new DocCode<PlayerRankCode> (PlayerRankCode.INVALID, "--"));
			// The Japanese table uses katakana labels for the seven ranks, for example BEGINNER
			// becomes "ビギナー". English and Korean use lower-case English words.
			codeDictionary.Add(PlayerRankCode.BEGINNER, new DocCode<PlayerRankCode> (PlayerRankCode.BEGINNER, "ビギナー"));
			codeDictionary.Add(PlayerRankCode.BRONZE, new DocCode<PlayerRankCode> (PlayerRankCode.BRONZE, "ブロンズ"));
			codeDictionary.Add(PlayerRankCode.SILVER, new DocCode<PlayerRankCode> (PlayerRankCode.SILVER, "シルバー"));
			codeDictionary.Add(PlayerRankCode.GOLD, new DocCode<PlayerRankCode> (PlayerRankCode.GOLD, "ゴールド"));
			codeDictionary.Add(PlayerRankCode.PLATINUM, new DocCode<PlayerRankCode> (PlayerRankCode.PLATINUM, "プラチナ"));
			codeDictionary.Add(PlayerRankCode.LEGEND, new DocCode<PlayerRankCode> (PlayerRankCode.LEGEND, "レジェンド"));
			codeDictionary.Add(PlayerRankCode.DASH, new DocCode<PlayerRankCode> (PlayerRankCode.DASH, "ダッシュ"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<PlayerRankCode, DocCode<PlayerRankCode>>();
			
			// The Korean table repeats the English rank names exactly, so KO and EN lookups return
			// the same text for all eight keys.
			codeDictionary.Add(PlayerRankCode.INVALID, new DocCode<PlayerRankCode> (PlayerRankCode.INVALID, "--"));
			codeDictionary.Add(PlayerRankCode.BEGINNER, new DocCode<PlayerRankCode> (PlayerRankCode.BEGINNER, "beginner"));
			codeDictionary.Add(PlayerRankCode.BRONZE, new DocCode<PlayerRankCode> (PlayerRankCode.BRONZE, "bronze"));
			codeDictionary.Add(PlayerRankCode.SILVER, new DocCode<PlayerRankCode> (PlayerRankCode.SILVER, "silver"));
			codeDictionary.Add(PlayerRankCode.GOLD, new DocCode<PlayerRankCode> (PlayerRankCode.GOLD, "gold"));
			codeDictionary.Add(PlayerRankCode.PLATINUM, new DocCode<PlayerRankCode> (PlayerRankCode.PLATINUM, "platinum"));
			codeDictionary.Add(PlayerRankCode.LEGEND, new DocCode<PlayerRankCode> (PlayerRankCode.LEGEND, "legend"));
			codeDictionary.Add(PlayerRankCode.DASH, new DocCode<PlayerRankCode> (PlayerRankCode.DASH, "dash"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
