/*
 * Maps each play-type code to a display label for one of three languages. Build picks a
 * language-specific method with a switch. Each of those methods creates and fills a new dictionary
 * on every call, so no state is shared between calls or callers.
 */
using System.Collections.Generic;
using Gallerex.Sdk.Codes;
namespace Gallerex.MonsterDash.Codes
{
	internal class PlayTypeCodeDictionaryBuilder : CodeDictionaryBuilder<PlayTypeCode>
	{
		/// <summary>
		/// Dispatches on languageCode alone. For any value other than JA, EN or KO it falls through
		/// to the null return, not to an empty map or a fallback language, so callers must check
		/// for null before looking up a code.
		/// </summary>
		public Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> Build (LanguageCode languageCode)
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
		
		private Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> BuildEN ()
		{
			var map = new Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> ();
			// Dictionary.Add throws ArgumentException if a code is added twice, so each code
			// appears once. The key and the code passed to DocCode are kept identical.
			map.Add (PlayTypeCode.INVALID, new DocCode<PlayTypeCode> (PlayTypeCode.INVALID, "--"));
			map.Add (PlayTypeCode.SINGLE, new DocCode<PlayTypeCode> (PlayTypeCode.SINGLE, "solo play"));
			map.Add (PlayTypeCode.MULTI, new DocCode<PlayTypeCode> (PlayTypeCode.MULTI, "multi play"));
			map.Add (PlayTypeCode.PARTY, new DocCode<PlayTypeCode> (PlayTypeCode.PARTY, "party play"));
			return map;
		}
		
		private Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> BuildJA ()
		{
			var map = new Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> ();
			map.Add (PlayTypeCode.INVALID, new DocCode<PlayTypeCode> (PlayTypeCode.INVALID, "--"));
			map.Add (PlayTypeCode.SINGLE, new DocCode<PlayTypeCode> (PlayTypeCode.SINGLE, "ソロプレイ"));
			map.Add (PlayTypeCode.MULTI, new DocCode<PlayTypeCode> (PlayTypeCode.MULTI, "マルチプレイ"));
			map.Add (PlayTypeCode.PARTY, new DocCode<PlayTypeCode> (PlayTypeCode.PARTY, "協力プレイ"));
			return map;
		}
		
		/// <summary>
		/// Gives every code the same label text as BuildEN. Only INVALID uses "--", and it does so
		/// in all three languages.
		/// </summary>
		private Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> BuildKO ()
		{
			var map = new Dictionary<PlayTypeCode, DocCode<PlayTypeCode>> ();
			map.Add (PlayTypeCode.INVALID, new DocCode<PlayTypeCode> (PlayTypeCode.INVALID, "--"));
			map.Add (PlayTypeCode.SINGLE, new DocCode<PlayTypeCode> (PlayTypeCode.SINGLE, "solo play"));
			map.Add (PlayTypeCode.MULTI, new DocCode<PlayTypeCode> (PlayTypeCode.MULTI, "multi play"));
			map.Add (PlayTypeCode.PARTY, new DocCode<PlayTypeCode> (PlayTypeCode.PARTY, "party play"));
			return map;
		}
	}
}
