using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メールタイプコード</summary>
    public enum MailTypeCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通常</summary>
        NORMAL = 0,

        /// <summary>イベント</summary>
        EVENT = 1
    }
}
