using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メールステータスコード</summary>
    public enum MailStatusCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>未読</summary>
        UNREAD = 0,

        /// <summary>既読</summary>
        READ = 1,

        /// <summary>削除予定</summary>
        DELETE = 2
    }
}
