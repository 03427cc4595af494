/*
 * Turns a LanguageCode into its member name in lower case, so JA becomes "ja" and EN becomes "en".
 */
using System;

namespace Gallerex.Sdk.Codes
{
    public class CodeUtil
    {
        /// <summary>
        ///     文字列型の言語コードを返す
        /// </summary>
        /// <param name="languageCode"></param>
        static public String GetLanguageCodeName(LanguageCode languageCode)
        {
            return languageCode.ToString().ToLower();
        }
    }
}
