/*
 * Maps each stage-type code to a display label for Japanese, English or Korean. Build chooses one
 * private builder by language. Each builder returns a freshly allocated three-entry dictionary, so
 * callers can keep or modify it without affecting later calls.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	internal class StageTypeCodeDictionaryBuilder : CodeDictionaryBuilder<StageTypeCode>
	{
		/// <summary>
		/// Any LanguageCode without a case here reaches the null return, so a caller passing
		/// another language gets null, not a map.
		/// </summary>
		public Dictionary<StageTypeCode, DocCode<StageTypeCode>> Build (LanguageCode languageCode)
		{
			switch (languageCode) {
				case LanguageCode.JA:
					return BuildJA ();
				case LanguageCode.EN:
					return BuildEN ();
				case LanguageCode.KO:
					return BuildKO ();
			}
			return null;
		}
		
		private Dictionary<StageTypeCode, DocCode<StageTypeCode>> BuildEN ()
		{
			// A code left out of a map is simply absent for that language, and Dictionary's
			// indexer throws KeyNotFoundException when asked for it.
			var map = new Dictionary<StageTypeCode, DocCode<StageTypeCode>> ();
			map.Add (StageTypeCode.INVALID, new DocCode<StageTypeCode> (StageTypeCode.INVALID, "--"));
			map.Add (StageTypeCode.NORMAL, new DocCode<StageTypeCode> (StageTypeCode.NORMAL, "normal"));
			map.Add (StageTypeCode.EVENT, new DocCode<StageTypeCode> (StageTypeCode.EVENT, "event"));
			return map;
		}
		
		private Dictionary<StageTypeCode, DocCode<StageTypeCode>> BuildJA ()
		{
			var map = new Dictionary<StageTypeCode, DocCode<StageTypeCode>> ();
			map.Add (StageTypeCode.INVALID, new DocCode<StageTypeCode> (StageTypeCode.INVALID, "--"));
			map.Add (StageTypeCode.NORMAL, new DocCode<StageTypeCode> (StageTypeCode.NORMAL, "ノーマル"));
			map.Add (StageTypeCode.EVENT, new DocCode<StageTypeCode> (StageTypeCode.EVENT, "イベント"));
			return map;
		}
		
		/// <summary>
		/// Produces the same three label strings as BuildEN, entry for entry.
		/// </summary>
		private Dictionary<StageTypeCode, DocCode<StageTypeCode>> BuildKO ()
		{
			var map = new Dictionary<StageTypeCode, DocCode<StageTypeCode>> ();
			map.Add (StageTypeCode.INVALID, new DocCode<StageTypeCode> (StageTypeCode.INVALID, "--"));
			map.Add (StageTypeCode.NORMAL, new DocCode<StageTypeCode> (StageTypeCode.NORMAL, "normal"));
			map.Add (StageTypeCode.EVENT, new DocCode<StageTypeCode> (StageTypeCode.EVENT, "event"));
			return map;
		}
	}
}
