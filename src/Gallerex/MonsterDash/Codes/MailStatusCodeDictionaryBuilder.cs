/**
 * メールステータスコードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Supplies localized labels for mail status codes, with four entries per language including
	/// INVALID.
	/// </summary>
	internal class MailStatusCodeDictionaryBuilder:CodeDictionaryBuilder<MailStatusCode>
	{
		/// <summary>
		/// Works the same way as the other builders here. The switch picks one of three private
		/// table methods, and because of new, a call dispatched through the base type skips this
		/// method.
		/// </summary>
		public new Dictionary<MailStatusCode, DocCode<MailStatusCode>> Build(LanguageCode languageCode)
		{
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Null signals an unsupported language. Nothing is cached, so each call repeats the
            // switch and the build.
            return null;
		}

        private Dictionary<MailStatusCode, DocCode<MailStatusCode>> BuildEN()
        {
            Dictionary<MailStatusCode, DocCode<MailStatusCode>> dic = new Dictionary<MailStatusCode, DocCode<MailStatusCode>>();
            // Entries are added one at a time with Add, which throws on a duplicate key. Adding a
            // new status therefore means one new line in each of the three table methods.
            dic.Add(MailStatusCode.INVALID, new DocCode<MailStatusCode>(MailStatusCode.INVALID, "--"));
            dic.Add(MailStatusCode.UNREAD, new DocCode<MailStatusCode>(MailStatusCode.UNREAD, "unread"));
            dic.Add(MailStatusCode.READ, new DocCode<MailStatusCode>(MailStatusCode.READ, "read"));
            dic.Add(MailStatusCode.DELETE, new DocCode<MailStatusCode>(MailStatusCode.DELETE, "delete"));
            return dic;
        }

        /// <summary>
        /// Build(LanguageCode.JA)[MailStatusCode.DELETE] gives "削除", and the same key in the EN
        /// table gives "delete".
        /// </summary>
        private Dictionary<MailStatusCode, DocCode<MailStatusCode>> BuildJA()
        {
            Dictionary<MailStatusCode, DocCode<MailStatusCode>> dic = new Dictionary<MailStatusCode, DocCode<MailStatusCode>>();
            dic.Add(MailStatusCode.INVALID, new DocCode<MailStatusCode>(MailStatusCode.INVALID, "--"));
            dic.Add(MailStatusCode.UNREAD, new DocCode<MailStatusCode>(MailStatusCode.UNREAD, "未読"));
            dic.Add(MailStatusCode.READ, new DocCode<MailStatusCode>(MailStatusCode.READ, "既読"));
            dic.Add(MailStatusCode.DELETE, new DocCode<MailStatusCode>(MailStatusCode.DELETE, "削除"));
            return dic;
        }

        /// <summary>
        /// Mirrors BuildEN text for text.
        /// </summary>
        private Dictionary<MailStatusCode, DocCode<MailStatusCode>> BuildKO()
        {
            Dictionary<MailStatusCode, DocCode<MailStatusCode>> dic = new Dictionary<MailStatusCode, DocCode<MailStatusCode>>();
            dic.Add(MailStatusCode.INVALID, new DocCode<MailStatusCode>(MailStatusCode.INVALID, "--"));
            dic.Add(MailStatusCode.UNREAD, new DocCode<MailStatusCode>(MailStatusCode.UNREAD, "unread"));
            dic.Add(MailStatusCode.READ, new DocCode<MailStatusCode>(MailStatusCode.READ, "read"));
            dic.Add(MailStatusCode.DELETE, new DocCode<MailStatusCode>(MailStatusCode.DELETE, "delete"));
            return dic;
        }
	}
}
