/**
 * メール配信タイプコードのビルダー
 *
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;

	/// <summary>
	/// Maps each mail delivery type code to a DocCode that carries the code and a display label,
	/// with one table for each supported language.
	/// </summary>
	internal class MailDeliveryTypeCodeDictionaryBuilder:CodeDictionaryBuilder<MailDeliveryTypeCode>
	{
		/// <summary>
		/// Declared with new, so it hides the base Build rather than overriding it. A call made
		/// through a CodeDictionaryBuilder&lt;MailDeliveryTypeCode&gt; reference runs the base
		/// method, not this one. Each call builds a fresh dictionary, so callers own the result and
		/// can change it without affecting later calls.
		/// </summary>
		public new Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> Build(LanguageCode languageCode)
		{
            switch (languageCode) {
                case LanguageCode.JA:
                    return BuildJA();
                case LanguageCode.EN:
                    return BuildEN();
                case LanguageCode.KO:
                    return BuildKO();
            }

            // Any language other than JA, EN or KO falls through to here, so callers must handle a
            // null result.
            return null;
		}

        /// <summary>
        /// For example, Build(LanguageCode.EN)[MailDeliveryTypeCode.DAILY] returns the DocCode
        /// whose label is "daily".
        /// </summary>
        private Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> BuildEN()
        {
            Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> dic = new Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>>();
            // INVALID gets the "--" label in every language. Add throws ArgumentException on a
            // repeated key, so each code may appear only once per table.
            dic.Add(MailDeliveryTypeCode.INVALID, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.INVALID, "--"));
            dic.Add(MailDeliveryTypeCode.ONCE, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.ONCE, "once"));
            dic.Add(MailDeliveryTypeCode.DAILY, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.DAILY, "daily"));
            return dic;
        }

        private Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> BuildJA()
        {
            Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> dic = new Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>>();
            dic.Add(MailDeliveryTypeCode.INVALID, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.INVALID, "--"));
            dic.Add(MailDeliveryTypeCode.ONCE, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.ONCE, "１回のみ"));
            dic.Add(MailDeliveryTypeCode.DAILY, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.DAILY, "１日１回"));
            return dic;
        }

        /// <summary>
        /// Returns the same label texts as BuildEN. The two methods are separate, so editing one
        /// does not change the other.
        /// </summary>
        private Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> BuildKO()
        {
            Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>> dic = new Dictionary<MailDeliveryTypeCode, DocCode<MailDeliveryTypeCode>>();
            dic.Add(MailDeliveryTypeCode.INVALID, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.INVALID, "--"));
            dic.Add(MailDeliveryTypeCode.ONCE, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.ONCE, "once"));
            dic.Add(MailDeliveryTypeCode.DAILY, new DocCode<MailDeliveryTypeCode>(MailDeliveryTypeCode.DAILY, "daily"));
            return dic;
        }
	}
}
