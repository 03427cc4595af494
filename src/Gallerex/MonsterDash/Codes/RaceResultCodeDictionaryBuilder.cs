/** mgs:generated **/

using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	/// <summary>
	/// Maps each RaceResultCode value to a DocCode that carries a display label in Japanese,
	/// English or Korean. Build picks one private builder by LanguageCode. Each builder creates a
	/// fresh dictionary with the same nine keys: INVALID, RETIRE, TIME_OVER, CONTINUE,
	/// REQUEST_CONTINUE and RANK_1 through RANK_4. The builders share no state, so they can be
	/// called in any order and any number of times.
	/// </summary>
	class RaceResultCodeDictionaryBuilder : CodeDictionaryBuilder<RaceResultCode>
	{
		/// <summary>
		/// Returns whatever the chosen builder creates. Nothing is cached, so every call allocates
		/// a new dictionary, and a caller may change its copy without affecting later calls.
		/// </summary>
		public Dictionary<RaceResultCode, DocCode<RaceResultCode>> Build(LanguageCode languageCode)
		{
			switch (languageCode)
			{
				case LanguageCode.JA:
					return BuildJA();
				case LanguageCode.EN:
					return BuildEN();
				case LanguageCode.KO:
					return BuildKO();
				// Any LanguageCode other than JA, EN or KO yields null, not an empty table or a
				// fallback language, so callers must check the result before looking up a code.
				default:
					return null;
			};
		}
		
		/// <summary>
		/// The collection initializer adds entries through Dictionary.Add, so listing a key twice
		/// throws ArgumentException when this method runs, not at compile time. Each DocCode
		/// repeats its key as the first argument; keep the two identical when adding a value.
		/// </summary>
		private Dictionary<RaceResultCode, DocCode<RaceResultCode>> BuildEN()
		{
			return new Dictionary<RaceResultCode, DocCode<RaceResultCode>>()
			{
				{RaceResultCode.INVALID, new DocCode<RaceResultCode>(RaceResultCode.INVALID, "--")},
				{RaceResultCode.RETIRE, new DocCode<RaceResultCode>(RaceResultCode.RETIRE, "retire")},
				{RaceResultCode.TIME_OVER, new DocCode<RaceResultCode>(RaceResultCode.TIME_OVER, "time over")},
				{RaceResultCode.CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.CONTINUE, "continue")},
				{RaceResultCode.REQUEST_CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.REQUEST_CONTINUE, "request continue")},
				{RaceResultCode.RANK_1, new DocCode<RaceResultCode>(RaceResultCode.RANK_1, "rank 1")},
				{RaceResultCode.RANK_2, new DocCode<RaceResultCode>(RaceResultCode.RANK_2, "rank 2")},
				{RaceResultCode.RANK_3, new DocCode<RaceResultCode>(RaceResultCode.RANK_3, "rank 3")},
				{RaceResultCode.RANK_4, new DocCode<RaceResultCode>(RaceResultCode.RANK_4, "rank 4")},
			};
		}
		
		/// <summary>
		/// Japanese labels for the same nine keys; INVALID keeps the "--" placeholder shared by
		/// every language in this class.
		/// </summary>
		private Dictionary<RaceResultCode, DocCode<RaceResultCode>> BuildJA()
		{
			return new Dictionary<RaceResultCode, DocCode<RaceResultCode>>()
			{
				{RaceResultCode.INVALID, new DocCode<RaceResultCode>(RaceResultCode.INVALID, "--")},
				{RaceResultCode.RETIRE, new DocCode<RaceResultCode>(RaceResultCode.RETIRE, "リタイア")},
				{RaceResultCode.TIME_OVER, new DocCode<RaceResultCode>(RaceResultCode.TIME_OVER, "タイムオーバー")},
				{RaceResultCode.CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.CONTINUE, "コンティニュー")},
				{RaceResultCode.REQUEST_CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.REQUEST_CONTINUE, "コンティニュー要求")},
				{RaceResultCode.RANK_1, new DocCode<RaceResultCode>(RaceResultCode.RANK_1, "1位")},
				{RaceResultCode.RANK_2, new DocCode<RaceResultCode>(RaceResultCode.RANK_2, "2位")},
				{RaceResultCode.RANK_3, new DocCode<RaceResultCode>(RaceResultCode.RANK_3, "3位")},
				{RaceResultCode.RANK_4, new DocCode<RaceResultCode>(RaceResultCode.RANK_4, "4位")},
			};
		}
		
		/// <summary>
		/// The label text here matches BuildEN entry for entry, so editing a label in one builder
		/// does not change the other.
		/// </summary>
		private Dictionary<RaceResultCode, DocCode<RaceResultCode>> BuildKO()
		{
			return new Dictionary<RaceResultCode, DocCode<RaceResultCode>>()
			{
				{RaceResultCode.INVALID, new DocCode<RaceResultCode>(RaceResultCode.INVALID, "--")},
				{RaceResultCode.RETIRE, new DocCode<RaceResultCode>(RaceResultCode.RETIRE, "retire")},
				{RaceResultCode.TIME_OVER, new DocCode<RaceResultCode>(RaceResultCode.TIME_OVER, "time over")},
				{RaceResultCode.CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.CONTINUE, "continue")},
				{RaceResultCode.REQUEST_CONTINUE, new DocCode<RaceResultCode>(RaceResultCode.REQUEST_CONTINUE, "request continue")},
				{RaceResultCode.RANK_1, new DocCode<RaceResultCode>(RaceResultCode.RANK_1, "rank 1")},
				{RaceResultCode.RANK_2, new DocCode<RaceResultCode>(RaceResultCode.RANK_2, "rank 2")},
				{RaceResultCode.RANK_3, new DocCode<RaceResultCode>(RaceResultCode.RANK_3, "rank 3")},
				{RaceResultCode.RANK_4, new DocCode<RaceResultCode>(RaceResultCode.RANK_4, "rank 4")},
			};
		}
	}
	
}
