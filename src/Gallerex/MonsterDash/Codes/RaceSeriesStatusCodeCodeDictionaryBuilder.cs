/** mgs:generated **/

using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Maps each RaceSeriesStatusCode value (INVALID, START, RESULT, END) to a DocCode with a label
	/// in Japanese, English or Korean. Build selects one private builder by language, and that
	/// builder returns a newly created four-entry dictionary.
	/// </summary>
	class RaceSeriesStatusCodeCodeDictionaryBuilder : CodeDictionaryBuilder<RaceSeriesStatusCode>
	{
		/// <summary>
		/// Dispatches the same way as the other code builders. JA, EN and KO each get their own
		/// table, and repeated calls return distinct dictionary instances.
		/// </summary>
		public Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>> Build(LanguageCode languageCode)
		{
			switch (languageCode)
			{
				case LanguageCode.JA:
					return BuildJA();
				case LanguageCode.EN:
					return BuildEN();
				case LanguageCode.KO:
					return BuildKO();
				// Unsupported languages get null rather than an empty or English table.
				default:
					return null;
			};
		}
		
		/// <summary>
		/// The entries go through Dictionary.Add, so a duplicated key throws ArgumentException when
		/// this method runs. Each DocCode's first argument must equal its key.
		/// </summary>
		private Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>> BuildEN()
		{
			return new Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>>()
			{
				{RaceSeriesStatusCode.INVALID, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.INVALID, "--")},
				{RaceSeriesStatusCode.START, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.START, "start")},
				{RaceSeriesStatusCode.RESULT, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.RESULT, "result")},
				{RaceSeriesStatusCode.END, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.END, "end")},
			};
		}
		
		/// <summary>
		/// Japanese labels for the same four keys; INVALID stays "--".
		/// </summary>
		private Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>> BuildJA()
		{
			return new Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>>()
			{
				{RaceSeriesStatusCode.INVALID, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.INVALID, "--")},
				{RaceSeriesStatusCode.START, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.START, "開始")},
				{RaceSeriesStatusCode.RESULT, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.RESULT, "結果")},
				{RaceSeriesStatusCode.END, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.END, "終了")},
			};
		}
		
		/// <summary>
		/// The text matches BuildEN entry for entry; a label change in one builder has to be copied
		/// to the other by hand.
		/// </summary>
		private Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>> BuildKO()
		{
			return new Dictionary<RaceSeriesStatusCode, DocCode<RaceSeriesStatusCode>>()
			{
				{RaceSeriesStatusCode.INVALID, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.INVALID, "--")},
				{RaceSeriesStatusCode.START, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.START, "start")},
				{RaceSeriesStatusCode.RESULT, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.RESULT, "result")},
				{RaceSeriesStatusCode.END, new DocCode<RaceSeriesStatusCode>(RaceSeriesStatusCode.END, "end")},
			};
		}
	}
	
}
