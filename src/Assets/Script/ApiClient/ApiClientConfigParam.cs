/*
 * Holds static settings that MonsterDashApiClient copies into request headers. Language and
 * platform codes are resolved to their code names through CodeContainer when assigned, and setting
 * Uid also derives the mob string that the response parser returns from getMobWeight.
 */
using System;
using Gallerex.Sdk.Codes;

namespace Assets.Script.ApiClient
{
	public class ApiClientConfig
	{
		private static Gallerex.Sdk.Codes.LanguageCode languageCode;
		private static string uid;

		public static string languageCodeName { get; private set; }

		public static Gallerex.Sdk.Codes.LanguageCode LanguageCode {
			get {
				return languageCode;
			}
			set {
				languageCode = value;
				var codeContainer = CodeContainer . GetCodeContainer ( value );
				var languageCodeDocCode = codeContainer . LanguageCodeNameDictionary [ value ];
				languageCodeName = languageCodeDocCode . codeName;
			}
		}

		public static Gallerex.Sdk.Codes.PlatformCode PlatformCode  {
			set {
				// Resolves through the container for whatever language code is stored at this
				// moment, so LanguageCode should be assigned before PlatformCode.
				var codeContainer = CodeContainer . GetCodeContainer ( ApiClientConfig.languageCode );
				var platformCodeDocCode = codeContainer . PlatformCodeNameDictionary[ value ];
				platformCodeName = platformCodeDocCode . codeName;
			}
		}
		public static string platformCodeName { get; private set; }

		public static string Uid {
			get {
				return uid;
			}
		
			set {
				uid = value;
				// Pads to at least 8 characters, then joins four 4-character slices; e.g. uid
				// 12345 becomes 12345000, length 8, half 4, giving 4500+1234+5000+1234.
				string tempStr = uid.PadRight(8, '0');
				var length = tempStr.Length;
				var half = length - length / 2;
				String str = tempStr.Substring(half - 1, 4);
				str += tempStr.Substring(0, 4);
				str += tempStr.Substring(length - 4, 4);
				str += tempStr.Substring(half - 4, 4);
				mob = str;
			}
		}
		
		public static string appVersion{ get; set; }

		public static int playerId{ get; set; }

		public static string server{ get; set; }

		public static int appId{ get; set; }

		public static string mob{ get; set; }
	}
}
