/**
 * ミッションステータスコードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Gives localized labels for mission status codes: INVALID, NONE, CLEAR and RECIEVED.
	/// </summary>
	internal class MissionStatusCodeDictionaryBuilder:CodeDictionaryBuilder<MissionStatusCode>
	{
		/// <summary>
		/// Follows the same pattern as the mail builders. New hides the base Build, the switch
		/// picks one table per language, and every call allocates a new dictionary.
		/// </summary>
		public new Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> Build(LanguageCode languageCode)
		{
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Unsupported languages get null rather than a fallback table.
            return null;
		}

        private Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> BuildEN()
        {
            Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> dic = new Dictionary<MissionStatusCode, DocCode<MissionStatusCode>>();
            // Dictionary.Add rejects duplicates with ArgumentException, so adding a status means
            // one new Add in each table method.
            dic.Add(MissionStatusCode.INVALID, new DocCode<MissionStatusCode>(MissionStatusCode.INVALID, "--"));
            dic.Add(MissionStatusCode.NONE, new DocCode<MissionStatusCode>(MissionStatusCode.NONE, "none"));
            dic.Add(MissionStatusCode.CLEAR, new DocCode<MissionStatusCode>(MissionStatusCode.CLEAR, "clear"));
            dic.Add(MissionStatusCode.RECIEVED, new DocCode<MissionStatusCode>(MissionStatusCode.RECIEVED, "reward recieved"));
            return dic;
        }

        /// <summary>
        /// For example, Build(LanguageCode.JA)[MissionStatusCode.NONE] returns "未クリア", while CLEAR
        /// returns "クリア".
        /// </summary>
        private Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> BuildJA()
        {
            Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> dic = new Dictionary<MissionStatusCode, DocCode<MissionStatusCode>>();
            dic.Add(MissionStatusCode.INVALID, new DocCode<MissionStatusCode>(MissionStatusCode.INVALID, "--"));
            dic.Add(MissionStatusCode.NONE, new DocCode<MissionStatusCode>(MissionStatusCode.NONE, "未クリア"));
            dic.Add(MissionStatusCode.CLEAR, new DocCode<MissionStatusCode>(MissionStatusCode.CLEAR, "クリア"));
            dic.Add(MissionStatusCode.RECIEVED, new DocCode<MissionStatusCode>(MissionStatusCode.RECIEVED, "報酬受取り済み"));
            return dic;
        }

        /// <summary>
        /// Repeats the BuildEN texts entry for entry.
        /// </summary>
        private Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> BuildKO()
        {
            Dictionary<MissionStatusCode, DocCode<MissionStatusCode>> dic = new Dictionary<MissionStatusCode, DocCode<MissionStatusCode>>();
            dic.Add(MissionStatusCode.INVALID, new DocCode<MissionStatusCode>(MissionStatusCode.INVALID, "--"));
            dic.Add(MissionStatusCode.NONE, new DocCode<MissionStatusCode>(MissionStatusCode.NONE, "none"));
            dic.Add(MissionStatusCode.CLEAR, new DocCode<MissionStatusCode>(MissionStatusCode.CLEAR, "clear"));
            dic.Add(MissionStatusCode.RECIEVED, new DocCode<MissionStatusCode>(MissionStatusCode.RECIEVED, "reward recieved"));
            return dic;
        }
	}
}
