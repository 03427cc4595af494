/*
 * Builds a per-language table of display labels for AccountStatusCode, where each value is a
 * DocCode that pairs the code with its text. Build compares the language code with JA, EN and KO
 * in turn and hands off to the matching private builder. Each builder creates and fills a new
 * Dictionary on every call, so calls and callers share no state. Any other language code falls
 * through to null.
 */
using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// アカウントの状態.
	/// </summary> 
	internal class AccountStatusCodeDictionaryBuilder : CodeDictionaryBuilder<AccountStatusCode>
	{
		//========================================
		// 実装
		//========================================
		public System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> Build(LanguageCode languageCode)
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

			// Only JA, EN and KO are handled. For any other value the caller gets null rather than
			// a fallback table, so the result must be checked before a lookup.
			return null;
		}

		/// <summary>
		/// 英語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> BuildEN()
		{
			System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>>();
			
			// INVALID maps to the placeholder "----" in all three builders. Dictionary.Add throws
			// ArgumentException on a repeated key, so each code may appear only once per builder.
			codeDictionary.Add(AccountStatusCode.INVALID, new DocCode<AccountStatusCode> (AccountStatusCode.INVALID, "----"));
			codeDictionary.Add(AccountStatusCode.ACTIVE, new DocCode<AccountStatusCode> (AccountStatusCode.ACTIVE, "active"));
			codeDictionary.Add(AccountStatusCode.STOP, new DocCode<AccountStatusCode> (AccountStatusCode.STOP, "stop"));

			return codeDictionary;
		}

		/// <summary>
		/// 日本語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> BuildJA()
		{
			System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>>();
			
			codeDictionary.Add(AccountStatusCode.INVALID, new DocCode<AccountStatusCode> (AccountStatusCode.INVALID, "----"));
			codeDictionary.Add(AccountStatusCode.ACTIVE, new DocCode<AccountStatusCode> (AccountStatusCode.ACTIVE, "有効"));
			codeDictionary.Add(AccountStatusCode.STOP, new DocCode<AccountStatusCode> (AccountStatusCode.STOP, "停止"));

			return codeDictionary;
		}

		/// <summary>
		/// 韓国語の辞書.
		/// </summary>
		private System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> BuildKO()
		{
			System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>> codeDictionary
			= new System.Collections.Generic.Dictionary<AccountStatusCode, DocCode<AccountStatusCode>>();
			
			// The Korean table reuses the English labels "active" and "stop", so a KO lookup
			// returns the same text as an EN lookup.
			codeDictionary.Add(AccountStatusCode.INVALID, new DocCode<AccountStatusCode> (AccountStatusCode.INVALID, "----"));
			codeDictionary.Add(AccountStatusCode.ACTIVE, new DocCode<AccountStatusCode> (AccountStatusCode.ACTIVE, "active"));
			codeDictionary.Add(AccountStatusCode.STOP, new DocCode<AccountStatusCode> (AccountStatusCode.STOP, "stop"));

			return codeDictionary;
		}
	}

} /* namespace Gallerex.MonsterDash.Codes */
