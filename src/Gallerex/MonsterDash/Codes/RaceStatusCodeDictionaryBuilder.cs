/** mgs:generated **/

using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Maps each RaceStatusCode value (INVALID, READY, START, CLEAR, FAILED) to a DocCode with a
	/// label in Japanese, English or Korean. Build selects a private builder by language, and each
	/// builder returns a newly allocated five-entry dictionary.
	/// </summary>
	class RaceStatusCodeDictionaryBuilder : CodeDictionaryBuilder<RaceStatusCode>
	{
		/// <summary>
		/// Nothing is cached, so each call creates a separate dictionary that the caller owns and
		/// may modify.
		/// </summary>
		public Dictionary<RaceStatusCode, DocCode<RaceStatusCode>> Build(LanguageCode languageCode)
		{
			switch (languageCode)
			{
				case LanguageCode.JA:
					return BuildJA();
				case LanguageCode.EN:
					return BuildEN();
				case LanguageCode.KO:
					return BuildKO();
				// Any language outside JA, EN and KO falls through to null. A lookup on that
				// result without a null check throws NullReferenceException.
				default:
					return null;
			};
		}
		
		/// <summary>
		/// The initializer uses Dictionary.Add, so a repeated key fails at run time with
		/// ArgumentException. The DocCode's code argument must match the key it is stored under.
		/// </summary>
		private Dictionary<RaceStatusCode, DocCode<RaceStatusCode>> BuildEN()
		{
			return new Dictionary<RaceStatusCode, DocCode<RaceStatusCode>>()
			{
				{RaceStatusCode.INVALID, new DocCode<RaceStatusCode>(RaceStatusCode.INVALID, "--")},
				{RaceStatusCode.READY, new DocCode<RaceStatusCode>(RaceStatusCode.READY, "ready")},
				{RaceStatusCode.START, new DocCode<RaceStatusCode>(RaceStatusCode.START, "start")},
				{RaceStatusCode.CLEAR, new DocCode<RaceStatusCode>(RaceStatusCode.CLEAR, "clear")},
				{RaceStatusCode.FAILED, new DocCode<RaceStatusCode>(RaceStatusCode.FAILED, "failed")},
			};
		}
		
		/// <summary>
		/// Japanese labels for the same five keys, with INVALID kept as "--".
		/// </summary>
		private Dictionary<RaceStatusCode, DocCode<RaceStatusCode>> BuildJA()
		{
			return new Dictionary<RaceStatusCode, DocCode<RaceStatusCode>>()
			{
				{RaceStatusCode.INVALID, new DocCode<RaceStatusCode>(RaceStatusCode.INVALID, "--")},
				{RaceStatusCode.READY, new DocCode<RaceStatusCode>(RaceStatusCode.READY, "準備完了")},
				{RaceStatusCode.START, new DocCode<RaceStatusCode>(RaceStatusCode.START, "開始")},
				{RaceStatusCode.CLEAR, new DocCode<RaceStatusCode>(RaceStatusCode.CLEAR, "成功")},
				{RaceStatusCode.FAILED, new DocCode<RaceStatusCode>(RaceStatusCode.FAILED, "失敗")},
			};
		}
		
		/// <summary>
		/// Same strings as BuildEN, key for key.
		/// </summary>
		private Dictionary<RaceStatusCode, DocCode<RaceStatusCode>> BuildKO()
		{
			return new Dictionary<RaceStatusCode, DocCode<RaceStatusCode>>()
			{
				{RaceStatusCode.INVALID, new DocCode<RaceStatusCode>(RaceStatusCode.INVALID, "--")},
				{RaceStatusCode.READY, new DocCode<RaceStatusCode>(RaceStatusCode.READY, "ready")},
				{RaceStatusCode.START, new DocCode<RaceStatusCode>(RaceStatusCode.START, "start")},
				{RaceStatusCode.CLEAR, new DocCode<RaceStatusCode>(RaceStatusCode.CLEAR, "clear")},
				{RaceStatusCode.FAILED, new DocCode<RaceStatusCode>(RaceStatusCode.FAILED, "failed")},
			};
		}
	}
	
}
