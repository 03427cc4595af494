/**
 * メール添付フラグコードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Maps each mail attachment flag code to a DocCode that holds the code and its label, in one
	/// of three languages.
	/// </summary>
	internal class MailPresentCodeDictionaryBuilder:CodeDictionaryBuilder<MailPresentCode>
	{
		/// <summary>
		/// Hides the base Build through new, so only callers holding this concrete type reach the
		/// language switch. Every call returns a newly built dictionary.
		/// </summary>
		public new Dictionary<MailPresentCode, DocCode<MailPresentCode>> Build(LanguageCode languageCode)
		{
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Reached for any unlisted language, which gets null instead of an exception.
            return null;
		}

        private Dictionary<MailPresentCode, DocCode<MailPresentCode>> BuildEN()
        {
            Dictionary<MailPresentCode, DocCode<MailPresentCode>> dic = new Dictionary<MailPresentCode, DocCode<MailPresentCode>>();
            // A code left out of these entries would make an indexer lookup on the result throw
            // KeyNotFoundException. TryGetValue avoids that.
            dic.Add(MailPresentCode.INVALID, new DocCode<MailPresentCode>(MailPresentCode.INVALID, "--"));
            dic.Add(MailPresentCode.NONE, new DocCode<MailPresentCode>(MailPresentCode.NONE, "none"));
            dic.Add(MailPresentCode.ATTACHED, new DocCode<MailPresentCode>(MailPresentCode.ATTACHED, "attached"));
            return dic;
        }

        /// <summary>
        /// Build(LanguageCode.JA)[MailPresentCode.ATTACHED] yields the label "添付あり", and NONE
        /// yields "添付なし".
        /// </summary>
        private Dictionary<MailPresentCode, DocCode<MailPresentCode>> BuildJA()
        {
            Dictionary<MailPresentCode, DocCode<MailPresentCode>> dic = new Dictionary<MailPresentCode, DocCode<MailPresentCode>>();
            dic.Add(MailPresentCode.INVALID, new DocCode<MailPresentCode>(MailPresentCode.INVALID, "--"));
            dic.Add(MailPresentCode.NONE, new DocCode<MailPresentCode>(MailPresentCode.NONE, "添付なし"));
            dic.Add(MailPresentCode.ATTACHED, new DocCode<MailPresentCode>(MailPresentCode.ATTACHED, "添付あり"));
            return dic;
        }

        /// <summary>
        /// Holds the same texts as BuildEN, kept as a separate table.
        /// </summary>
        private Dictionary<MailPresentCode, DocCode<MailPresentCode>> BuildKO()
        {
            Dictionary<MailPresentCode, DocCode<MailPresentCode>> dic = new Dictionary<MailPresentCode, DocCode<MailPresentCode>>();
            dic.Add(MailPresentCode.INVALID, new DocCode<MailPresentCode>(MailPresentCode.INVALID, "--"));
            dic.Add(MailPresentCode.NONE, new DocCode<MailPresentCode>(MailPresentCode.NONE, "none"));
            dic.Add(MailPresentCode.ATTACHED, new DocCode<MailPresentCode>(MailPresentCode.ATTACHED, "attached"));
            return dic;
        }
	}
}
