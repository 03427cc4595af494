/**
 * メール種別コードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Builds the code-to-label table for mail type codes, with INVALID, NORMAL and EVENT in each
	/// of the three languages.
	/// </summary>
	internal class MailTypeCodeDictionaryBuilder:CodeDictionaryBuilder<MailTypeCode>
	{
		/// <summary>
		/// Hides the base Build with new. Callers get a new dictionary on each call and may modify
		/// it freely.
		/// </summary>
		public new Dictionary<MailTypeCode, DocCode<MailTypeCode>> Build(LanguageCode languageCode)
		{
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Languages outside JA, EN and KO yield null.
            return null;
		}

        private Dictionary<MailTypeCode, DocCode<MailTypeCode>> BuildEN()
        {
            Dictionary<MailTypeCode, DocCode<MailTypeCode>> dic = new Dictionary<MailTypeCode, DocCode<MailTypeCode>>();
            // Each DocCode is constructed with the same code used as its key, so the key and the
            // DocCode's code always match.
            dic.Add(MailTypeCode.INVALID, new DocCode<MailTypeCode>(MailTypeCode.INVALID, "--"));
            dic.Add(MailTypeCode.NORMAL, new DocCode<MailTypeCode>(MailTypeCode.NORMAL, "normal"));
            dic.Add(MailTypeCode.EVENT, new DocCode<MailTypeCode>(MailTypeCode.EVENT, "event"));
            return dic;
        }

        /// <summary>
        /// For example, looking up MailTypeCode.EVENT in the JA table returns the label "イベント".
        /// </summary>
        private Dictionary<MailTypeCode, DocCode<MailTypeCode>> BuildJA()
        {
            Dictionary<MailTypeCode, DocCode<MailTypeCode>> dic = new Dictionary<MailTypeCode, DocCode<MailTypeCode>>();
            dic.Add(MailTypeCode.INVALID, new DocCode<MailTypeCode>(MailTypeCode.INVALID, "--"));
            dic.Add(MailTypeCode.NORMAL, new DocCode<MailTypeCode>(MailTypeCode.NORMAL, "ノーマル"));
            dic.Add(MailTypeCode.EVENT, new DocCode<MailTypeCode>(MailTypeCode.EVENT, "イベント"));
            return dic;
        }

        /// <summary>
        /// Carries the same label texts as BuildEN.
        /// </summary>
        private Dictionary<MailTypeCode, DocCode<MailTypeCode>> BuildKO()
        {
            Dictionary<MailTypeCode, DocCode<MailTypeCode>> dic = new Dictionary<MailTypeCode, DocCode<MailTypeCode>>();
            dic.Add(MailTypeCode.INVALID, new DocCode<MailTypeCode>(MailTypeCode.INVALID, "--"));
            dic.Add(MailTypeCode.NORMAL, new DocCode<MailTypeCode>(MailTypeCode.NORMAL, "normal"));
            dic.Add(MailTypeCode.EVENT, new DocCode<MailTypeCode>(MailTypeCode.EVENT, "event"));
            return dic;
        }

	}
}
