/*
 * Produces, for a requested language, a dictionary from each MailEditorCategoryCode to a DocCode
 * that carries the same code together with its display name. Build is the single entry point and
 * dispatches to one of three private builders. Each builder allocates a new nine-entry dictionary
 * on every call, so callers never share an instance and changes made to one result do not reach
 * another. The three tables hold the same nine keys, so a lookup that succeeds in one language
 * succeeds in the others.
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;
    
    /// <summary>
    /// メールカテゴリーのコードビルダー
    /// </summary>
    internal class MailEditorCategoryCodeDictionaryBuilder : CodeDictionaryBuilder<MailEditorCategoryCode>
    {
        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <param name="languageCode">言語コード</param>
        /// <returns>辞書</returns>
        public Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>> Build(LanguageCode languageCode)
        {
            switch (languageCode)
            {
                // Each case returns at once, so no break statements are needed and only one
                // builder runs per call.
                case LanguageCode.JA: return this.BuildJA();
                case LanguageCode.EN: return this.BuildEN();
                case LanguageCode.KO: return this.BuildKO();
                // Any language other than JA, EN or KO returns null instead of an empty
                // dictionary, so code that iterates or indexes the result needs a null check
                // first.
                default: return null;
            }
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>> BuildEN()
        {
            // Nine entries run from INVALID through TIME_ATTACK, and each key is also the code
            // passed to its DocCode. For example, looking up CAMPAIGN returns a DocCode whose code
            // is CAMPAIGN and whose label is "campaign".
            return new Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>>()
            {
                { MailEditorCategoryCode.INVALID, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVALID, "--") },
                { MailEditorCategoryCode.SYSTEM, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SYSTEM, "system") },
                { MailEditorCategoryCode.SERIAL_CODE, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SERIAL_CODE, "serial code") },
                { MailEditorCategoryCode.INVITE_FRIEND, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVITE_FRIEND, "invite friend") },
                { MailEditorCategoryCode.CAMPAIGN, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.CAMPAIGN, "campaign") },
                { MailEditorCategoryCode.APOLOGY, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.APOLOGY, "apology") },
                { MailEditorCategoryCode.OTHER, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.OTHER, "other") },
                { MailEditorCategoryCode.FRIEND_MATCH, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.FRIEND_MATCH, "friend match") },
                { MailEditorCategoryCode.TIME_ATTACK, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.TIME_ATTACK, "time attack") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>> BuildJA()
        {
            // Japanese labels for the same nine keys. A new category must be added here and in the
            // EN and KO tables alike; otherwise a lookup for it fails only in the language that
            // lacks it. Listing a key twice would make the initializer's Add call throw
            // ArgumentException.
            return new Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>>()
            {
                { MailEditorCategoryCode.INVALID, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVALID, "--") },
                { MailEditorCategoryCode.SYSTEM, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SYSTEM, "システム") },
                { MailEditorCategoryCode.SERIAL_CODE, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SERIAL_CODE, "シリアルコード") },
                { MailEditorCategoryCode.INVITE_FRIEND, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVITE_FRIEND, "友達招待") },
                { MailEditorCategoryCode.CAMPAIGN, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.CAMPAIGN, "キャンペーン") },
                { MailEditorCategoryCode.APOLOGY, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.APOLOGY, "お詫び") },
                { MailEditorCategoryCode.OTHER, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.OTHER, "その他") },
                { MailEditorCategoryCode.FRIEND_MATCH, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.FRIEND_MATCH, "友達初顔合わせ") },
                { MailEditorCategoryCode.TIME_ATTACK, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.TIME_ATTACK, "タイムアタック") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>> BuildKO()
        {
            // The KO table carries the same label text as EN for every category, and INVALID keeps
            // "--" as in the other two tables.
            return new Dictionary<MailEditorCategoryCode, DocCode<MailEditorCategoryCode>>()
            {
                { MailEditorCategoryCode.INVALID, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVALID, "--") },
                { MailEditorCategoryCode.SYSTEM, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SYSTEM, "system") },
                { MailEditorCategoryCode.SERIAL_CODE, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.SERIAL_CODE, "serial code") },
                { MailEditorCategoryCode.INVITE_FRIEND, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.INVITE_FRIEND, "invite friend") },
                { MailEditorCategoryCode.CAMPAIGN, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.CAMPAIGN, "campaign") },
                { MailEditorCategoryCode.APOLOGY, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.APOLOGY, "apology") },
                { MailEditorCategoryCode.OTHER, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.OTHER, "other") },
                { MailEditorCategoryCode.FRIEND_MATCH, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.FRIEND_MATCH, "friend match") },
                { MailEditorCategoryCode.TIME_ATTACK, new DocCode<MailEditorCategoryCode>(MailEditorCategoryCode.TIME_ATTACK, "time attack") },
            };
        }
    }
}
