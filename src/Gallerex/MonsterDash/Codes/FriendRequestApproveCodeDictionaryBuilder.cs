/*
 * Maps each FriendRequestApproveCode to a DocCode that holds the same code and a display label,
 * with one table per supported language. Build is the only entry point. It picks one of three
 * private builders by language, and each builder returns a newly allocated dictionary, so calls
 * share no state and a caller may change its result freely.
 */
namespace Gallerex.MonsterDash.Codes
{
    using System.Collections.Generic;
    using Gallerex.Sdk.Codes;
    
    /// <summary>
    /// フレンド申請承認コードのコードビルダー
    /// </summary>
    internal class FriendRequestApproveCodeDictionaryBuilder : CodeDictionaryBuilder<FriendRequestApproveCode>
    {
        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <param name="languageCode">言語コード</param>
        /// <returns>辞書</returns>
        public Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>> Build(LanguageCode languageCode)
        {
            // Only JA, EN and KO have tables. Any other LanguageCode value falls to the default
            // branch and yields null rather than an empty dictionary, so callers must check for
            // null before looking up a code.
            switch (languageCode)
            {
                case LanguageCode.JA: return this.BuildJA();
                case LanguageCode.EN: return this.BuildEN();
                case LanguageCode.KO: return this.BuildKO();
                default: return null;
            }
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>> BuildEN()
        {
            // Four entries, with the same keys as the JA and KO tables. Every key equals the code
            // stored inside its DocCode, so a lookup for DENY returns a DocCode whose code is DENY
            // and whose label is "denial".
            return new Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>>()
            {
                { FriendRequestApproveCode.INVALID, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.INVALID, "----") },
                { FriendRequestApproveCode.APPROVE, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.APPROVE, "approve") },
                { FriendRequestApproveCode.DENY, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.DENY, "denial") },
                { FriendRequestApproveCode.CANCEL, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.CANCEL, "cancel") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>> BuildJA()
        {
            // Same four keys as EN, with Japanese labels, and INVALID keeps the dash label used in
            // every language. The collection initializer calls Add, so listing a key twice would
            // throw ArgumentException when this method runs.
            return new Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>>()
            {
                { FriendRequestApproveCode.INVALID, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.INVALID, "----") },
                { FriendRequestApproveCode.APPROVE, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.APPROVE, "承認する") },
                { FriendRequestApproveCode.DENY, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.DENY, "否認する") },
                { FriendRequestApproveCode.CANCEL, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.CANCEL, "キャンセル") },
            };
        }

        /// <summary>
        /// 辞書を作る
        /// </summary>
        /// <returns>辞書</returns>
        private Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>> BuildKO()
        {
            // The KO table reuses the EN label text for each code, so a KO request shows the same
            // words as an EN one.
            return new Dictionary<FriendRequestApproveCode, DocCode<FriendRequestApproveCode>>()
            {
                { FriendRequestApproveCode.INVALID, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.INVALID, "----") },
                { FriendRequestApproveCode.APPROVE, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.APPROVE, "approve") },
                { FriendRequestApproveCode.DENY, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.DENY, "denial") },
                { FriendRequestApproveCode.CANCEL, new DocCode<FriendRequestApproveCode>(FriendRequestApproveCode.CANCEL, "cancel") },
            };
        }
    }
}
