/*
 * Creates per-language label tables for MonsterStatusCode, covering INVALID, EMPTY and SET. Each
 * value is a DocCode holding the code and its text. Build routes JA, EN and KO to their own
 * private builders and returns null for any other language. A fresh Dictionary is built on every
 * call, so the builders keep no state.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// モンスターの状態.
	/// </summary> 
	internal class MonsterStatusCodeDictionaryBuilder : CodeDictionaryBuilder<MonsterStatusCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> Build(LanguageCode languageCode)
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

			// Reached only when the language code is none of JA, EN or KO. The null return gives
			// the caller no table to look codes up in.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> BuildEN()
		{
			System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>>();
			
			// INVALID maps to "--" in every builder. A repeated Add of any key throws
			// ArgumentException, so each status appears once.
			codeDictionary.Add(MonsterStatusCode.INVALID, new DocCode<MonsterStatusCode> (MonsterStatusCode.INVALID, "--"));
			codeDictionary.Add(MonsterStatusCode.EMPTY, new DocCode<MonsterStatusCode> (MonsterStatusCode.EMPTY, "empty"));
			codeDictionary.Add(MonsterStatusCode.SET, new DocCode<MonsterStatusCode> (MonsterStatusCode.SET, "set"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>>();
			
			codeDictionary.Add(MonsterStatusCode.INVALID, new DocCode<MonsterStatusCode> (MonsterStatusCode.INVALID, "--"));
			// The Japanese table gives EMPTY and SET their own Japanese labels, "空き" and "所持". The
			// English and Korean tables use "empty" and "set".
			codeDictionary.Add(MonsterStatusCode.EMPTY, new DocCode<MonsterStatusCode> (MonsterStatusCode.EMPTY, "空き"));
			codeDictionary.Add(MonsterStatusCode.SET, new DocCode<MonsterStatusCode> (MonsterStatusCode.SET, "所持"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<MonsterStatusCode, DocCode<MonsterStatusCode>>();
			
			// The Korean table duplicates the English labels, so KO and EN lookups give the same
			// strings.
			codeDictionary.Add(MonsterStatusCode.INVALID, new DocCode<MonsterStatusCode> (MonsterStatusCode.INVALID, "--"));
			codeDictionary.Add(MonsterStatusCode.EMPTY, new DocCode<MonsterStatusCode> (MonsterStatusCode.EMPTY, "empty"));
			codeDictionary.Add(MonsterStatusCode.SET, new DocCode<MonsterStatusCode> (MonsterStatusCode.SET, "set"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
