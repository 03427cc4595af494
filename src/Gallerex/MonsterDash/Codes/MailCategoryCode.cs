using Gallerex.Sdk.Codes;

namespace Gallerex.MonsterDash.Codes
{
    /// <summary>メールカテゴリIDコード</summary>
    public enum MailCategoryCode
    {
        /// <summary>無効</summary>
        INVALID = -1,

        /// <summary>通常メール</summary>
        NORMAL = 0,

        /// <summary>運営から送るメール</summary>
        ADMIN = 1
    }
}
